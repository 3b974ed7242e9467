using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Xml.Serialization;
using MelraDex.Core.Data.CompositeEntities;

using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Helpers;

using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using IProductParameterDao = MelraDex.Core.Data.Dao.Interfaces.IProductParameterDao;
using IVendorParameterDao = MelraDex.Core.Data.Dao.Interfaces.IVendorParameterDao;
using IProductVendorDao = MelraDex.Core.Data.Dao.Interfaces.IProductVendorDao;
using IProductVendorPriceDao = MelraDex.Core.Data.Dao.Interfaces.IProductVendorPriceDao;
using IProductToProductDao = MelraDex.Core.Data.Dao.Interfaces.IProductToProductDao;
using IProductCategoryDao = MelraDex.Core.Data.Dao.Interfaces.IProductCategoryDao;
using IProductUrlDao = MelraDex.Core.Data.Dao.Interfaces.IProductUrlDao;

using MelraDex.Core.Helpers;


namespace MelraDex.Core.Services
{
    /// <summary>
    /// Represents ProductService
    /// </summary>
    public partial class ProductService : ServiceBase, IProductService
    {
        #region Public Methods

        #region Compressed/bulk 

        /// <summary>
        /// Saves the compression products.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="compressProductVendorInfo">The compress product vendor info.</param>
        /// <param name="compressProductToProductIds">The compress product to product ids.</param>
        /// <param name="updatedCategoryIdList">The updated category id list.</param>
        /// <returns>No returns</returns>
        public void SaveCompressionProducts(int siteId, Dictionary<string, ProductVendorInformationCollection> compressProductVendorInfo, Dictionary<string, IList<int>> compressProductToProductIds, List<int> updatedCategoryIdList)
        {
            // One product DAO and one category DAO serve every group; each group still gets its
            // own transaction below.
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();

            // Each dictionary key becomes the name of one new combined product, and its value
            // lists the ids of the products merged into it.
            foreach (KeyValuePair<string, IList<int>> single in compressProductToProductIds)
            {
                // One transaction per group, so a failure while saving one group rolls back only
                // that group's product and relations; groups already completed stay committed.
                using (TransactionScope transaction = new TransactionScope())
                {
                    // The new product must be saved before anything else in the group, because
                    // every relation built below needs its generated Id.
                    Product product = new Product();
                    string productIds = string.Empty;

                    product.SiteId = siteId;
                    product.Name = single.Key;
                    product.Rank = (int)Rank.Standard;
                    product.Enabled = true;
                    product.ProductType = ProductType.Product;
                    product.CatalogNumber = string.Empty;
                    product.ShowInMatrix = true;
                    product.ShowDetailPage = true;
                    // After this call product.Id carries the new key; the category, parameter,
                    // product-to-product and vendor rows all refer to it.
                    productDao.Save(product);

                    //generate common specification information
                    productIds = string.Join(",", single.Value.ToArray().Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());
                    // The ids go as one comma-separated string built with the invariant culture,
                    // e.g. 12, 40 and 7 become "12,40,7". The group count is passed with it,
                    // presumably so only specifications shared by all members count as common.
                    SpecificationInformationCollection commonSpecificationInfo = GetCommonSpecificationInformation(productIds, single.Value.Count);
                   
                    //Get common categories Information
                    CategoryCollection commonCategories = categoryDao.GetCategoriesByProductId(productIds);

                    //Category informations
                    ProductCategoryInformationCollection productCategoryInfoList = new ProductCategoryInformationCollection();
                    // Every category returned for the merged ids is linked to the new product as
                    // enabled. If the lookup returns nothing, the combined product is saved with
                    // no categories.
                    foreach (Category category in commonCategories)
                    {
                        ProductCategory productCategory = new ProductCategory();
                        productCategory.CategoryId = category.Id;
                        productCategory.Enabled = true;

                        ProductCategoryInformation productCategoryInfo = new ProductCategoryInformation();
                        productCategoryInfo.Category = category;
                        productCategoryInfo.ProductCategory = productCategory;

                        productCategoryInfoList.Add(productCategoryInfo);
                    }

                    //Parameter informations
                    ProductParameterCollection producParameters = GetDefaultProductParameters(product.Id);

                    //Product to Product Information List
                    ProductToProductInformationCollection productToProductInfoList = new ProductToProductInformationCollection();
                    // Each merged product becomes a child of the new product through an enabled
                    // product-to-product row, so a group of n ids yields n relations.
                    foreach (int relateProductId in single.Value)
                    {
                        ProductToProductInformation productToProductInfo = new ProductToProductInformation();
                        productToProductInfo.ProductToProduct = new ProductToProduct();
                        productToProductInfo.ProductToProduct.ParentProductId = product.Id;
                        productToProductInfo.ProductToProduct.ProductId = relateProductId;
                        productToProductInfo.ProductToProduct.Enabled = true;
                        productToProductInfoList.Add(productToProductInfo);
                    }

                    //Product vendor information
                    foreach (ProductVendorInformation productVendorInfo in compressProductVendorInfo[single.Key])
                    {
                        // compressProductVendorInfo must hold an entry for every key in
                        // compressProductToProductIds; a missing key throws KeyNotFoundException
                        // here and the group's transaction is not completed.
                        productVendorInfo.ProductVendor.ProductId = product.Id;
                        // The vendor rows are reused objects taken from the source products, so
                        // they are moved onto the new product and their ids reset to zero to be
                        // inserted as new rows.
                        productVendorInfo.ProductVendor.Id = 0; //clear product vendor id, in order to save as new.

                        //To prevent primary key duplicated issue.
                        if (productVendorInfo.PriceInformations != null)
                        {
                            // Price entries are set to null in place rather than removed, so the
                            // list keeps its length but holds no price objects that still carry
                            // the old keys.
                            for (int i = 0; i < productVendorInfo.PriceInformations.Count; i++)
                            {
                                productVendorInfo.PriceInformations[i] = null;
                            }
                        }
                    }

                    // The same vendor collection that was just rewritten is passed on, with no
                    // media string, no models and the caller's list of updated category ids.
                    SaveProductInformation(product, productCategoryInfoList, commonSpecificationInfo, compressProductVendorInfo[single.Key], null, producParameters, new ModelInformationCollection(), productToProductInfoList, String.Empty, false, updatedCategoryIdList);
                    // Complete is reached only if every save above succeeded; otherwise disposing
                    // the scope rolls the group back.
                    transaction.Complete();
                }
            }
        }

        /// <summary>
        /// Gets the default product parameters.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <returns>No returns</returns>
        private ProductParameterCollection GetDefaultProductParameters(int productId)
        {
            // Defaults for a newly combined product: the matrix price shown and the
            // request-information link hidden, both stored as invariant-culture integer strings of
            // the DisplayStatus values.
            ProductParameterCollection producParameters = new ProductParameterCollection();
            ProductParameter showPrice = new ProductParameter();
            showPrice.ProductId = productId;
            showPrice.ParameterType = ParameterType.MatrixShowPrice;
            showPrice.ParameterValue = Convert.ToString((int)DisplayStatus.True, CultureInfo.InvariantCulture);
            producParameters.Add(showPrice);

            ProductParameter requestInformationLink = new ProductParameter();
            requestInformationLink.ProductId = productId;
            requestInformationLink.ParameterType = ParameterType.ShowRequestInformationLink;
            requestInformationLink.ParameterValue = ((int)DisplayStatus.False).ToString(CultureInfo.InvariantCulture);
            // Only the request-information parameter sets Enabled explicitly; the price parameter
            // keeps whatever default ProductParameter has.
            requestInformationLink.Enabled = true;
            producParameters.Add(requestInformationLink);

            return producParameters;
        }

        #endregion

        #region Private Method For SaveProduct

        /// <summary>
        /// Saves the product to default location.
        /// </summary>
        /// <param name="prodcut">The prodcut.</param>
        /// <returns>No returns</returns>
        private void SaveProductToDefaultLocation(Product prodcut)
        {
            LocationService locationService = ServiceFactory.CreateService<LocationService>();
            // A content location is written only when a default region exists, that is, when its
            // Id is positive; otherwise the product is saved with no location.
            Region defaultRegion = locationService.GetDefaultRegion();

            if (defaultRegion.Id > 0)
            {
                ContentLocation contentLocation = new ContentLocation();
                contentLocation.ContentId = prodcut.Id;
                contentLocation.ContentType = ContentType.Product;
                contentLocation.Enabled = true;
                contentLocation.LocationId = defaultRegion.Id;
                // The product is tied to the region level, using the product's own site id, so the
                // product must already be saved and carry its Id.
                contentLocation.LocationType = LocationType.Region;
                contentLocation.SiteId = prodcut.SiteId;

                locationService.SaveContentLocation(contentLocation);
            }
        }

        /// <summary>
        /// Updates sku status,  whether sku has related products or has models.
        /// </summary>
        /// <param name="productId">Product Id</param>
        private void UpdateSKUStatus(int productId)
        {
            // This overload reloads models, relations and the product itself from storage, so it
            // reflects only what has already been saved.
            ModelCollection models = GetModelByProductId(productId);
            ProductToProductCollection relatedProducts = GetProductToProductByProductId(productId);
            Product product = GetProduct(productId);

            // Both flags are recomputed from scratch on every call, so removing the last relation
            // or model clears the flag again.
            if (relatedProducts.Count > 0)
            {
                product.HasRelated = true;
            }
            else
            {
                product.HasRelated = false;
            }

            if (models.Count > 0)
            {
                product.HasModel = true;
            }
            else
            {
                product.HasModel = false;
            }

            // The product is saved even when neither flag changed.
            SaveProduct(product);
        }

        /// <summary>
        /// Updates sku status,  whether sku has related products or has models.
        /// </summary>
        /// <param name="productToProductInfoList">The product to product info list.</param>
        /// <param name="product">The product.</param>
        /// <param name="modelInfoList">The model info list.</param>
        private void UpdateSKUStatus(Product product, ProductToProductInformationCollection productToProductInfoList, ModelInformationCollection modelInfoList)
        {
            // Unlike the overload above, this one trusts the in-memory lists passed in rather than
            // stored data; both lists must be non-null.
            if (productToProductInfoList.Count > 0)
            {
                product.HasRelated = true;
            }
            else
            {
                product.HasRelated = false;
            }

            if (modelInfoList.Count > 0)
            {
                product.HasModel = true;
            }
            else
            {
                product.HasModel = false;
            }

            // Saves the product passed in, so any other pending changes on it are written too.
            SaveProduct(product);
        }

        #endregion

        /// <summary>
        /// Manipulate Prent And Child Product Relation.
        /// </summary>
        /// <param name="uploadProductCollection">Provide Uploaded Products.</param>
        /// <param name="uploadProduct">Provide Upload Product.</param>
        /// <param name="product">Provide Product.</param>
        /// <param name="uploadProductTable">Provide Upload Product Table.</param>
        /// <param name="siteId">Provide Site Id.</param>
        private void ChildProductsManipulation(UploadedProductCollection uploadProductCollection, UploadProduct uploadProduct, Product product, Hashtable uploadProductTable, int siteId)
        {
            //It is for a parent product if it has a child products which does not exist in the database.
            //It should be changed to real product id to save child product.
            foreach (UploadProduct parentProduct in uploadProductCollection.Where(u => u.ChildProductOnExcel != null && u.ChildProductOnExcel.Contains(uploadProduct.Id.ToString(CultureInfo.InvariantCulture))).ToList())
            {
                // Every parent row whose child list mentions this upload's temporary id gets that
                // id replaced by the real product id, so later relation building sees the real
                // key.
                parentProduct.ChildProductOnExcel = ReplaceChildProductId(parentProduct.ChildProductOnExcel, uploadProduct.Id, product.Id);
            }

            // An empty or null child list means the product has no children and nothing more is
            // done.
            if (!string.IsNullOrEmpty(uploadProduct.ChildProductOnExcel))
            {
                // Child lists are comma-separated temporary ids from the spreadsheet, e.g.
                // "3,5,9".
                foreach (string childProductId in uploadProduct.ChildProductOnExcel.Split(new char[] { ',' }))
                {
                    // int.Parse throws FormatException on any entry that is not a plain integer,
                    // including the empty entry left by a trailing comma.
                    int tempChildProductId = int.Parse(childProductId, CultureInfo.InvariantCulture);
                    // Children missing from the uploaded collection are silently skipped and keep
                    // their temporary id in the list.
                    UploadProduct childUploadedProduct = uploadProductCollection.Where(x => x.Id == tempChildProductId).FirstOrDefault();

                    if (childUploadedProduct != null)
                    {
                        Product childProduct = new Product();

                        // A child already linked to a stored product reuses that product instead
                        // of creating one.
                        if (childUploadedProduct.UploadedParentProductId != 0)
                        {
                            childProduct = GetProduct(childUploadedProduct.UploadedParentProductId);
                        }
                        else if (IsProductSaved(uploadProductTable, tempChildProductId))
                        {
                            int productId = GetGeneratedProductId(uploadProductTable, tempChildProductId);
                            childProduct = GetProduct(productId);
                        }
                        else
                        {
                            // Otherwise a new minimal product is built from the uploaded row for
                            // the given site.
                            childProduct.CatalogNumber = childUploadedProduct.CatalogNumber;
                            childProduct.SiteId = siteId;
                            childProduct.Name = childUploadedProduct.ProductName;
                            childProduct.Rank = (int)Rank.Standard;
                            childProduct.Enabled = true;
                            childProduct.ProductType = (ProductType)childUploadedProduct.ProductType;

                            //Set country flags to max to hide products temporarily
                            GeoLocation hideLocation = new GeoLocation(
                                long.MaxValue,
                                long.MaxValue,
                                long.MaxValue,
                                long.MaxValue,
                                long.MaxValue);

                            childProduct.Flag1 = hideLocation.CountryFlag1;
                            childProduct.Flag2 = hideLocation.CountryFlag2;
                            childProduct.Flag3 = hideLocation.CountryFlag3;
                            childProduct.Flag4 = hideLocation.CountryFlag4;

                            // The child must be saved before its location, because the location
                            // row needs the generated Id.
                            SaveProduct(childProduct);//Save child product when does not exist.
                            SaveProductToDefaultLocation(childProduct);
                        }

                        // Hashtable.Add throws on a duplicate key, so the mapping is added only
                        // when the temporary id is not yet recorded.
                        if (!IsProductSaved(uploadProductTable, childUploadedProduct.Id))
                        {
                            // Maps temporary upload id to real product id for later lookups in
                            // this run.
                            uploadProductTable.Add(childUploadedProduct.Id, childProduct.Id);
                        }

                        //Update Upload Product's Child Product for Generating Relations Later.
                        uploadProduct.ChildProductOnExcel = ReplaceChildProductId(uploadProduct.ChildProductOnExcel, tempChildProductId, childProduct.Id);
                    }
                }
            }
        }

        #region Private Method For ChildProductsManipulation (Uploaded Product)

        /// <summary>
        /// Replaces a whole id in a comma-separated child id list, so that replacing 1 leaves 12 as it is.
        /// </summary>
        private static string ReplaceChildProductId(string childProductIds, int oldId, int newId)
        {
            return string.Join(",", childProductIds.Split(',')
                .Select(id => id.Trim() == oldId.ToString(CultureInfo.InvariantCulture) ? newId.ToString(CultureInfo.InvariantCulture) : id).ToArray());
        }

        /// <summary>
        /// Check if the product is already saved with temporary product id.
        /// </summary>
        /// <param name="uploadProduct">Provide upload products.</param>
        /// <param name="tempProductId">Provide temporary product id.</param>
        /// <returns>Returns if the product is saved.</returns>
        private static bool IsProductSaved(Hashtable uploadProduct, int tempProductId)
        {
            // The table's keys are temporary upload ids, boxed as int; a key stored with another
            // numeric type would not match.
            return uploadProduct.ContainsKey(tempProductId);
        }

        /// <summary>
        /// Get generated product id.
        /// </summary>
        /// <param name="uploadProduct">Provides upload product.</param>
        /// <param name="tempProductId">Provides temporary product id.</param>
        /// <returns>Returns generated product id.</returns>
        private static int GetGeneratedProductId(Hashtable uploadProduct, int tempProductId)
        {
            // Unboxing requires the stored value to be an int and the key to exist; a missing key
            // gives null and the cast throws NullReferenceException.
            return (int)uploadProduct[tempProductId];
        }

        #endregion

        #region Upload Products

        /// <summary>
        /// Deletes the uploaded Products By batch id.
        /// </summary>
        /// <param name="batchId">Provides batch id.</param>
        public void DeleteUploadedProductByBatchId(string batchId)
        {
            // The whole batch is removed in one transaction, so a failure part way leaves every
            // uploaded row of the batch in place.
            using (TransactionScope transaction = new TransactionScope())
            {
                IUploadedProductDao uploadedProductDao = DaoFactory.CreateDao<IUploadedProductDao>();
                IUploadedProductSpecificationDao uploadedProductSpecificationDao = DaoFactory.CreateDao<IUploadedProductSpecificationDao>();

                UploadedProductCollection uploadedProducts = uploadedProductDao.GetUploadedProductCollectionByBatchId(batchId);

                // For each uploaded product its specifications and category rows go first, then
                // the product row, so no child rows are left pointing at a deleted product.
                foreach (UploadProduct uploadedPorduct in uploadedProducts)
                {
                    UploadedProductSpecificationCollection uploadedProductSpecifications =
                        uploadedProductSpecificationDao.GetUploadedProductSpecificationCollection(uploadedPorduct.Id);

                    foreach (UploadProductSpecification uploadedProductSpecification in uploadedProductSpecifications)
                    {
                        uploadedProductSpecificationDao.Delete(uploadedProductSpecification);
                    }

                    // This service method creates its own DAO, but the call runs inside the
                    // ambient transaction opened above.
                    UploadedProductCategoryCollection uploadedProductCategories = GetUploadedProductCategories(uploadedPorduct.Id);

                    foreach (UploadedProductCategory tempUploadCategory in uploadedProductCategories)
                    {
                        DeleteUploadedProductCategory(tempUploadCategory.Id);
                    }

                    uploadedProductDao.Delete(uploadedPorduct);
                }


                // An unknown batch id yields an empty collection and the scope simply completes
                // with nothing deleted.
                transaction.Complete();
            }
        }
        #endregion

        #region Product

        /// <summary>
        /// Obtains Products By Vendor Id.
        /// </summary>
        /// <param name="vendorId">Provides vendor id.</param>
        /// <returns>Returns products.</returns>
        public ProductCollection GetProductsByVendorId(int vendorId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsByVendorId(vendorId);
        }

        #endregion

        #region SpecificationType

        /// <summary>
        /// Get SpecificationTypes
        /// </summary>
        /// <param name="contentType">Provides ContentType</param>
        /// <param name="contentId">Provides ContentId</param>
        /// <returns>Returns SpecificationTypeCollection</returns>
        public SpecificationTypeCollection GetSpecificationTypes(ContentType contentType, int contentId)
        {
            return DaoFactory.CreateDao<ISpecificationTypeDao>().GetSpecificationTypes(contentType, contentId);
        }
        #endregion

        #region Product

        /// <summary>
        /// Obtains Products
        /// </summary>
        /// <param name="siteId">Provides siteId</param>
        /// <returns>Returns ProductCollection</returns>
        public ProductCollection GetProducts(int siteId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsBySiteId(siteId);
        }
        #endregion

        #region Category Specification
        /// <summary>
        /// Obtains CategoryProductSpecificationType By CategoryId
        /// </summary>
        /// <param name="categoryId">Provides  categoryId</param>
        /// <returns>Returns CategorySpecificationTypeCollection</returns>
        public CategorySpecificationTypeCollection GetCategoryProductSpecificationTypeByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<ICategorySpecificationTypeDao>().GetCategorySpecificationTypeByCategoryId(categoryId);
        }
        #endregion

        #region Specification

        /// <summary>
        /// Deletes specification.
        /// </summary>
        /// <param name="specificationId">Provide specification id.</param>
        public void DeleteSpecification(int specificationId)
        {
            DaoFactory.CreateDao<ISpecificationDao>().DeleteById(specificationId);
        }
        #endregion

        #region Category Specification
        /// <summary>
        /// Deletes category product specification.
        /// </summary>
        /// <param name="categorySpecificationId">Provide category spec id.</param>
        public void DeleteCategorySpecification(int categorySpecificationId)
        {
            DaoFactory.CreateDao<ICategorySpecificationTypeDao>().DeleteById(categorySpecificationId);
        }
        #endregion

        #region Vendor

        /// <summary>
        /// Returns Non-paying Vendors
        /// </summary>
        /// <param name="categoryId">Provides categoryId</param>
        /// <param name="startRowIndex">Provides start RowIndex</param>
        /// <param name="endRowIndex">Provides end RowIndex</param>
        /// <returns>Returns VendorCollection</returns>
        public VendorCollection GetNonpayingVendors(int categoryId, int startRowIndex, int endRowIndex)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetNonpayingVendors(
                categoryId,
                startRowIndex,
                endRowIndex);
        }

        /// <summary>
        /// Returns Non-paying All Nonpaying Vendors
        /// </summary>
        /// <param name="categoryId">Provides category Id</param>
        /// <returns>Returns Vendor Collection</returns>
        public VendorCollection GetAllNonpayingVendors(int categoryId)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetAllNonpayingVendors(categoryId);
        }

        /// <summary>
        /// Returns Nonpaying Vendor Information
        /// </summary>
        /// <param name="categoryId">Provides category id</param>
        /// <param name="startRowIndex">Provides Start Row index</param>
        /// <param name="endRowIndex">Provides End Row index</param>
        /// <param name="geoLocation">Provides geo location</param>
        /// <returns>Returns Vendor Information Collection</returns>
        public VendorInformationCollection GetNonpayingVendorInformation(int categoryId, int startRowIndex, int endRowIndex, GeoLocation geoLocation)
        {
            // Each vendor costs one more contact lookup, so the page size drives the number of
            // calls.
            ContactService contactService = ServiceFactory.CreateService<ContactService>();
            VendorInformationCollection vendorInfoList = new VendorInformationCollection();
            VendorCollection vendors = GetNonpayingVendors(categoryId, startRowIndex, endRowIndex);

            // The total comes from the paged query, so it counts all matching vendors, not only
            // the rows on this page.
            vendorInfoList.TotalCount = vendors.TotalCount;

            foreach (Vendor vendor in vendors)
            {
                VendorInformation vendorInfo = new VendorInformation();
                vendorInfo.Vendor = vendor;
                // Only the first contact record for the given location is kept; a vendor without
                // one gets a null ContactInformation.
                vendorInfo.ContactInformation = contactService
                    .GetVendorContactInformation(ContactEntityType.Vendor, vendor.Id, geoLocation)
                    .FirstOrDefault();

                vendorInfoList.Add(vendorInfo);
            }

            return vendorInfoList;
        }
        #endregion

        #region Product
        /// <summary>
        /// Gets products for given categoryId and vendorId like product name range in admin
        /// </summary>
        /// <param name="categoryId">Product category</param>
        /// <param name="vendorId">Vendor id</param>
        /// <returns>Product collection</returns>
        public ProductCollection GetProductsWithMinimizeVendors(int categoryId, int vendorId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsWithMinimizeVendors(categoryId, vendorId);
        }
        #endregion

        #region Uploaded Product Category
        /// <summary>
        /// Returns Uploaded Product Categories
        /// </summary>
        /// <param name="uploadedProductId">Provides TemporaryId</param>
        /// <returns>Returns UploadedProductCategoryCollection</returns>
        public UploadedProductCategoryCollection GetUploadedProductCategories(int uploadedProductId)
        {
            return DaoFactory.CreateDao<IUploadedProductCategoryDao>().GetUploadedProductCategories(uploadedProductId);
        }

        /// <summary>
        /// Deletes Uploaded Product Category
        /// </summary>
        /// <param name="uploadedProductCategoryId">Provides uploadedProductCategory Id</param>
        public void DeleteUploadedProductCategory(int uploadedProductCategoryId)
        {
            DaoFactory.CreateDao<IUploadedProductCategoryDao>().DeleteById(uploadedProductCategoryId);
        }

        /// <summary>
        /// Saves the uploaded product category.
        /// </summary>
        /// <param name="uploadedProductCategory">Provides Uploaded Product Category</param>
        public void SaveUploadedProductCategory(UploadedProductCategory uploadedProductCategory)
        {
            DaoFactory.CreateDao<IUploadedProductCategoryDao>().Save(uploadedProductCategory);
        }

        #endregion

        #region Vendor
        /// <summary>
        /// Obtains Manufacturer
        /// </summary>
        /// <param name="productId">Provides Product Id</param>
        /// <returns>Returns Vendor</returns>
        public Vendor GetManufacturer(int productId)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetManufacturer(productId);
        }
        #endregion

        #region Product Count
        /// <summary>
        /// Get total product count by CategoryId
        /// </summary>
        /// <param name="categoryId">Product category id</param>
        /// <returns>Total product count</returns>
        public int GetProductCountByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductCountByCategoryId(categoryId);
        }

        /// <summary>
        /// Gets product count for given category and isAllProducts.
        /// </summary>
        /// <param name="isAllProducts">is all products false | true </param>
        /// <param name="categoryId">Category Id</param>
        /// <returns>
        /// Product count
        /// </returns>
        public int GetProductCountByCategoryId(bool isAllProducts, int categoryId)
        {
            // Both branches go through other methods of this service; the DAO created next is not
            // used by either.
            int productCount = 0;
            IProductDao productCountDao = DaoFactory.CreateDao<IProductDao>();
            // True counts products in any status; false counts only live products in the category.
            if (isAllProducts)
            {
                productCount = GetAllProductCountByCategoryId(categoryId, ProductStatus.All);
            }
            else
            {
                productCount = GetCategoryLiveProductCount(categoryId);
            }

            return productCount;
        }

        /// <summary>
        /// Get total product count by SiteId
        /// </summary>
        /// <param name="siteId">Product site id</param>
        /// <returns>Total product count</returns>
        public int GetProductCountBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductCountBySiteId(siteId);
        }

        /// <summary>
        /// Get Model count by product Id
        /// </summary>
        /// <param name="productId">Provides product id</param>
        /// <returns>Returns Model Count</returns>
        public int GetModelCountByProductId(int productId)
        {
            return DaoFactory.CreateDao<IModelDao>().GetModelCountByProductId(productId);
        }
        #endregion

        #region Product
        /// <summary>
        /// Gets the products by site id like product name.
        /// </summary>
        /// <param name="siteId">Provides site id.</param>
        /// <param name="value">Provides value.</param>
        /// <param name="isEnabled">Provides isEnabled.</param>
        /// <param name="categoryId">Provides categoryId.</param>
        /// <param name="selectLimit">Provides select limit.</param>
        /// <param name="status">Provides status.</param>
        /// <param name="excludeParent">Provides exclude parent.</param>
        /// <param name="excludePrentChild">Provides exclude parent child.</param>
        /// <param name="vendorId">Provides vendorId.</param>
        /// <returns>
        /// Product Collection
        /// </returns>
        public ProductCollection GetProductsBySiteIdLikeProductName(int siteId, string value, bool? isEnabled, int? categoryId, int selectLimit, int? status, bool? excludeParent, bool? excludePrentChild, int? vendorId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsBySiteIdLikeProductName(siteId, value, isEnabled, categoryId, selectLimit, status, excludeParent, excludePrentChild, vendorId);
        }
        #endregion

        #region Vendor
        /// <summary>
        /// Get vendors for vendor search functionality or Product Vendor Admin
        /// </summary>
        /// <param name="siteId">Provide siteId</param>
        /// <param name="value">Vendor name</param>
        /// <param name="isEnabled">Is vendor enabled</param>
        /// <param name="selectLimit">Select limit</param>
        /// <param name="parentVendorOnly">Indicator to fetch only parent vendors</param>
        /// <returns>Vendor collection</returns>
        public VendorCollection GetVendorsBySiteIdLikeVendorName(int siteId, string value, bool? isEnabled, int selectLimit, bool? parentVendorOnly)
        {
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            // A null flag means no parent filter at all; true or false is passed on to the
            // parent-aware query.
            if (parentVendorOnly == null)
            {
                return vendorDao.GetVendorsBySiteIdLikeVendorName(siteId, value, isEnabled, selectLimit);
            }

            return vendorDao.GetParentVendorsBySiteIdLikeVendorName(siteId, value, isEnabled, selectLimit, parentVendorOnly.Value);
        }

        #endregion

        #region Product

        /// <summary>
        /// Get Products that are modified but not saved to solr.
        /// </summary>
        /// <param name="siteId">Provide site id.</param>
        /// <param name="batchSize">Provide batch size.</param>
        /// <returns>Product collection.</returns>
        public ProductCollection GetModifiedProducts(int siteId, int batchSize)
        {
            return DaoFactory.CreateDao<IProductDao>().GetModifiedProducts(siteId, batchSize);
        }

        /// <summary>
        /// Get Products that are modified but not saved to solr.
        /// </summary>
        /// <param name="siteId">Provide site id.</param>
        /// <param name="batchSize">Provide batch size.</param>
        /// <returns>Product collection.</returns>
        public ProductCollection GetModifiedProductSpecifications(int siteId, int batchSize)
        {
            return DaoFactory.CreateDao<IProductDao>().GetModifiedProductSpecifications(siteId, batchSize);
        }

        /// <summary>
        /// Get Products from outside for serialization
        /// </summary>
        /// <param name="siteId">Product siteId</param>
        /// <param name="startRowIndex">Product start index</param>
        /// <param name="endRowIndex">Product end index</param>
        /// <returns>Product collection</returns>
        public ProductCollection GetProducts(int siteId, int startRowIndex, int endRowIndex)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProducts(siteId, startRowIndex, endRowIndex);
        }
        #endregion

        #region Delete

        #region Delete Product
        /// <summary>
        /// Deletes the Product product list by siteId
        /// </summary>
        /// <param name="siteId">site Id </param>
        public void DeleteProductListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IProductDao>().DeleteProductListBySiteId(siteId);
        }

        /// <summary>
        /// Deletes Specification Type List BySiteId
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteSpecificationTypeListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<ISpecificationTypeDao>().DeleteSpecificationTypeListBySiteId(siteId);
        }

        /// <summary>
        /// Deletes Product Vendors
        /// </summary>
        /// <param name="siteId">Site Id</param>
        public void DeleteProductVendorListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IProductVendorDao>().DeleteProductVendorListBySiteId(siteId);
        }

        /// <summary>
        /// Deletes product vendor price
        /// </summary>
        /// <param name="siteId">Site Id</param>
        public void DeleteProductVendorPriceBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IProductVendorPriceDao>().DeleteProductVendorPriceBySiteIdList(siteId);
        }

        /// <summary>
        /// Deletes ProductToProduct
        /// </summary>
        /// <param name="siteId">Provide SiteId</param>
        public void DeleteProductToProductBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IProductToProductDao>().DeleteProductToProductBySiteIdList(siteId);
        }

        /// <summary>
        /// Deletes Product Category List BySiteId
        /// </summary>
        /// <param name="siteId">Site Id</param>
        public void DeleteProductCategoryListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IProductCategoryDao>().DeleteProductCategoryListBySiteId(siteId);
        }

        /// <summary>
        /// Deletes ProductUrl
        /// </summary>
        /// <param name="siteId">Provide SiteId</param>
        public void DeleteProductUrlBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IProductUrlDao>().DeleteProductToUrl(siteId);
        }

        /// <summary>
        /// Deletes Category Specification Type ListBy SiteId
        /// </summary>
        /// <param name="siteId">Site Id</param>
        public void DeleteCategorySpecificationTypeListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<ICategorySpecificationTypeDao>().DeleteCategorySpecificationTypeListBySiteId(siteId);
        }

        /// <summary>
        /// Deletes Specification
        /// </summary>
        /// <param name="siteId">Site Id</param>
        public void DeleteSpecificationListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<ISpecificationDao>().DeleteSpecificationListBySiteId(siteId);
        }
        /// <summary>
        /// Deletes Product Parameter List BySiteId
        /// </summary>
        /// <param name="siteId">Site Id</param>
        public void DeleteProductParameterListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IProductParameterDao>().DeleteProductParameterListBySiteId(siteId);
        }

        /// <summary>
        /// Deletes Vendor Parameters
        /// </summary>
        /// <param name="siteId">Site Id</param>
        public void DeleteVendorParameters(int siteId)
        {
            DaoFactory.CreateDao<IVendorParameterDao>().DeleteVendorParameters(siteId);
        }          

        /// <summary>
        /// Deletes vendors
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteVendors(int siteId)
        {
            DaoFactory.CreateDao<IVendorDao>().DeleteVendors(siteId);
        }

        #endregion
        #endregion

        #region Specification related methods

        /// <summary>
        /// Get specification information from database
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">Product or Category or vendor</param>
        /// <param name="contentId">the content id.</param>
        /// <param name="specificationName">name of the specification.</param>
        /// <returns>Specification information.</returns>
        public SpecificationInformation GetSpecificationInformation(int siteId, ContentType contentType, int contentId, string specificationName)
        {
            SpecificationInformation specInfo = new SpecificationInformation();

            ISpecificationTypeDao specTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            specInfo.SpecificationType = specTypeDao.GetSpecificationType(siteId, specificationName);

            if (specInfo.SpecificationType != null)
            {
                ISpecificationDao specDao = DaoFactory.CreateDao<ISpecificationDao>();
                specInfo.Specification = specDao.GetSpecification(
                    contentType,
                    contentId,
                    specInfo.SpecificationType.Id);
            }

            return specInfo;
        }

        /// <summary>
        /// Get Specification information from database.
        /// </summary>
        /// <param name="contentType">Content Type.</param>
        /// <param name="contentId">Product or category id.</param>
        /// <param name="specificationType">Specification Type</param>
        /// <returns>Returns specification.</returns>
        public Specification GetSpecification(
            ContentType contentType,
            int contentId,
            string specificationType)
        {
            return DaoFactory.CreateDao<ISpecificationDao>().GetSpecification(contentType, contentId, specificationType);
        }

        public bool IsMatchingProductCategoryType(Product product, Category category)
        {
            return CheckMatchingProductAndCategory(product.ProductType, category.MatrixType);
        }

        public bool IsMatchingProductCategoryType(ProductType productType, MatrixType matrixType)
        {
            return CheckMatchingProductAndCategory(productType, matrixType);
        }

        public bool IsMatchingProductCategoryType(int productId, MatrixType matrixType)
        {
            // The product is loaded just to read its type, so an unknown id depends on what
            // GetProduct returns.
            Product product = GetProduct(productId);
            return CheckMatchingProductAndCategory(product.ProductType, matrixType);
        }

        private static bool CheckMatchingProductAndCategory(ProductType productType, MatrixType matrixType)
        {
            // MatrixD categories accept only service products, and every other matrix type accepts
            // anything but services.
            if (matrixType == MatrixType.MatrixD)
            {
                if (productType != ProductType.Service)
                {
                    return false;
                }
            }
            else
            {
                if (productType == ProductType.Service)
                {
                    return false;
                }
            }

            return true;
        }

        #region Multimedia

        /// <summary>
        /// Gets the multimedia collection of the product
        /// </summary>
        /// <param name="productId">Provides product Id</param>
        /// <param name="mediaUrl">Provides the Media Server Url</param>
        /// <returns>Returns the product multimedia collection</returns>
        public MultimediaEntryCollection GetProductMultimediaCollection(int productId, string mediaUrl)
        {
            // Stays null when the product has no multimedia parameter or its value is empty, so
            // callers must handle a null result.
            MultimediaEntryCollection multimediaEntryCollection = null;
            ProductParameterCollection parameterCollection = GetProductParametersByProductId(productId);

            // If several multimedia parameters exist, the result is the collection from the last
            // non-empty one, and each one's links are rewritten as it is read.
            foreach (ProductParameter parameter in parameterCollection)
            {
                if (parameter.ParameterType == ParameterType.ProductMultimediaList)
                {
                    string parameterValue = parameter.ParameterValue;

                    if (!string.IsNullOrEmpty(parameterValue))
                    {
                        // The stored XML is read as ASCII, so any non-ASCII character in it
                        // becomes '?' before deserialising.
                        MemoryStream multimediaParameterStream = new MemoryStream(Encoding.ASCII.GetBytes(parameterValue));
                        XmlSerializerHelper<MultimediaEntryCollection> xmlSerializerHelper = new XmlSerializerHelper<MultimediaEntryCollection>();
                        multimediaEntryCollection = xmlSerializerHelper.DeserializeFromXml(multimediaParameterStream);
                    }

                    string productMediaUrl = mediaUrl + "/Product/";

                    // An empty value on this parameter leaves the collection from an earlier
                    // parameter, which is then prefixed a second time below.
                    if (multimediaEntryCollection == null)
                    {
                        continue;
                    }

                    foreach (MultimediaEntry multimediaEntry in multimediaEntryCollection)
                    {
                        // Only image item names get the prefix; video item names are left as
                        // stored.
                        if (multimediaEntry.MultimediaType == MultimediaType.Image)
                        {
                            multimediaEntry.MediaItemName = productMediaUrl + multimediaEntry.MediaItemName;
                        }

                        // Stored thumbnails are prefixed; a missing thumbnail falls back to the
                        // default image or video thumbnail, and other media types keep an empty
                        // link.
                        if (!string.IsNullOrEmpty(multimediaEntry.ThumbnailImageLink))
                        {
                            multimediaEntry.ThumbnailImageLink = productMediaUrl + multimediaEntry.ThumbnailImageLink;
                        }
                        else
                        {
                            if (multimediaEntry.MultimediaType == MultimediaType.Image)
                            {
                                multimediaEntry.ThumbnailImageLink = productMediaUrl + DefalutImageThumbnail;
                            }
                            else if (multimediaEntry.MultimediaType == MultimediaType.Video)
                            {
                                multimediaEntry.ThumbnailImageLink = productMediaUrl + DefalutVideoThumbnail;
                            }
                        }
                    }
                }
            }

            return multimediaEntryCollection;
        }

        /// <summary>
        /// Checks if enable products are available or not.
        /// </summary>
        /// <param name="productIds">Provide product ids.</param>
        /// <returns>Returns true if enabled products are available.</returns>
        public bool IsEnableProductsAvailable(List<int> productIds)
        {
            // True when at least one of the given ids is an enabled product.
            if (DaoFactory.CreateDao<IProductDao>().GetEnableProductCount(productIds) > 0)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Vendors

        /// <summary>
        /// Gets vendors with start index and end index and search criteria
        /// </summary>
        /// <param name="siteId">Site id</param>
        /// <param name="search">searching key</param>
        /// <returns>Vendors collection</returns>
        public VendorCollection GetFilteredVendors(int siteId, string search)
        {
            // A zero start index and Int32.MaxValue as end index ask for every matching vendor,
            // with no sort field or order.
            return DaoFactory.CreateDao<IVendorDao>().GetVendors(
                siteId,
                String.Empty,
                String.Empty,
                Constants.NumberConstants.INT_Zero,
                Int32.MaxValue,
                search);
        }

        /// <summary>
        /// Gets vendors with start index and end index and search criteria
        /// </summary>
        /// <param name="siteId">Site id</param>
        /// <param name="sortBy">Sorting Field</param>
        /// <param name="sortOrder">Sorting Order</param>
        /// <param name="startIndex">Start index</param>
        /// <param name="endIndex">End index</param>
        /// <param name="search">searching key</param>
        /// <returns>Vendors collection</returns>
        public VendorCollection GetVendors(int siteId, string sortBy, string sortOrder, int startIndex, int endIndex, string search)
        {
            return
                DaoFactory.CreateDao<IVendorDao>().GetVendorsBySiteIdSortOrderSortBySearchPageList(
                    siteId, sortBy, sortOrder, startIndex, endIndex, search);
        }

        public VendorCollection GetVendorsByIds(string vendorIds)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetVendorsByIds(vendorIds);
        }

        #endregion Vendors

        /// <summary>
        /// Get filterd Product
        /// </summary>
        /// <param name="siteId">Product site id</param>
        /// <param name="search">string search parameter</param>
        /// <param name="numberOfItems">int number of items</param>
        /// <returns>Return Product collection</returns>
        public ProductCollection GetFilteredProducts(int siteId, string search, int numberOfItems)
        {
            return DaoFactory.CreateDao<IProductDao>().GetFilteredProducts(siteId, search, numberOfItems);
        }

        /// <summary>
        /// Gets Filtered Vendors
        /// </summary>
        /// <param name="siteId">Vendor SiteId</param>
        /// <param name="search">string search</param>
        /// <param name="numberOfItems">Provides numberOfItems</param>
        /// <returns>Returns Vendor collection</returns>
        public VendorCollection GetFilteredVendors(int siteId, string search, int numberOfItems)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetFilteredVendors(siteId, search, numberOfItems);
        }

        /// <summary>
        /// Gets Specification Types BySiteId PageIndex PageSize
        /// </summary>
        /// <param name="siteId">Provides siteId</param>
        /// <param name="pageIndex">Provides PageIndex</param>
        /// <param name="pageSize">Provides pageSize</param>
        /// <param name="searchText">Provides SearchText</param>
        /// <returns>Returns SpecificationType Collection</returns>
        public SpecificationTypeCollection GetSpecificationTypesBySiteIdPageIndexPageSize(int siteId, int pageIndex, int pageSize, string searchText)
        {
            return DaoFactory.CreateDao<ISpecificationTypeDao>().GetSpecificationTypeListBySiteIdPageIndexPageSize(siteId, pageIndex, pageSize, searchText);
        }

        /// <summary>
        /// Saves Description SpecificationType
        /// </summary>
        /// <param name="siteId">Provides SiteId</param>
        public void SaveDescriptionSpecificationType(int siteId)
        {
            // Creates an enabled specification type named by ProductDescriptionHeader for the
            // site; calling it again saves another one.
            SpecificationType specificationType = new SpecificationType();
            specificationType.SpecType = ProductDescriptionHeader;
            specificationType.SiteId = siteId;
            specificationType.Enabled = true;
            SaveSpecificationType(specificationType);
        }
        #endregion

        #endregion
    }
}
