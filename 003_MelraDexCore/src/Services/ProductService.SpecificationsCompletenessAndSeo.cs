/*
 * Exposes product, vendor, specification and completeness-factor lookups, mostly as one-call
 * pass-throughs to DAOs created by DaoFactory, and builds the SEO text shown for products.
 * GetProductMetadata merges product and category metadata and overrides the description with the
 * catalog-number text from GetProductMetaDescriptionWithCatalogNumber. Both
 * GetProductSeoTagContent overloads assemble "name, catalog number, quantity, from vendor"
 * strings, gated by the comma-separated category parameters that must contain the exact token
 * "IncludeInTitleAndDesc". The vendor helpers resolve child vendors to parents, group children
 * under parents, and filter by vendor profile parameters. The vendor status update walks
 * product-vendor rows to enable or disable category hierarchies, tracking handled categories in a
 * caller-supplied list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MelraDex.Core.Data.Collections; 
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Data.CompositeEntities;
using NLog;
using System.Data; 
using MelraDex.Core.Helpers;


namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        /// <summary>
        /// Pass-through to the compression group DAO; childProductIds is handed on as a single
        /// string, so any list formatting is up to the caller.
        /// </summary>
        public CompressionGroupInformationCollection GetCompressionGroupInformation(int categoryId, int productId, string childProductIds)
        {
            return DaoFactory.CreateDao<IProductCompressionGroupDao>().GetCompressionGroupInformation(categoryId, productId, childProductIds);
        }

        /// <summary>
        /// Returns the DAO's count for the site; pairs with
        /// UpdateNotOverlappedDisplayStatusProductsBySiteId below.
        /// </summary>
        public int GetNotOverlappedDisplayStatusProductCountBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetNotOverlappedDisplayStatusProductCountBySiteId(siteId);
        }

        /// <summary>
        /// Runs two DAO updates on one DAO instance in a fixed order: first the include list using
        /// timeInterval, then the site's products in batches of batchSize.
        /// </summary>
        public void UpdateNotOverlappedDisplayStatusProductsBySiteId(int siteId, int batchSize, int timeInterval)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            productDao.UpdateProductDisplayIncludeList(timeInterval); 
            productDao.UpdateNotOverlappedDisplayStatusProductsBySiteId(siteId, batchSize);
        }

        /// <summary>
        /// Count counterpart of UpdateDisplayStatusProductsBySiteId.
        /// </summary>
        public int GetDisplayStatusProductCountBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetDisplayStatusProductCountBySiteId(siteId);
        }

        public void UpdateDisplayStatusProductsBySiteId(int siteId, int batchSize)
        {
            DaoFactory.CreateDao<IProductDao>().UpdateDisplayStatusProductsBySiteId(siteId, batchSize);
        }

        /// <summary>
        /// Collects every product for the vendor by requesting 1-based pages of batchSize until a
        /// page comes back short.
        /// </summary>
        public ProductCollection GetProductsByVendorId(int vendorId, int batchSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            ProductCollection productList = new ProductCollection();
            int index = 0;
            do
            {
                index++;
                productList.AddRange(productDao.GetProductsByVendorId(vendorId, batchSize, index));
            }
            while (productList.Count >= (index * batchSize));
            return productList;
        }

        /// <summary>
        /// Same paging loop as GetProductsByVendorId, keyed by category; pages are 1-based and the
        /// loop ends on the first page with fewer than batchSize rows.
        /// </summary>
        public ProductCollection GetProductsByCategoryId(int categoryId, int batchSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            ProductCollection productList = new ProductCollection();
            int index = 0;
            do
            {
                index++;
                productList.AddRange(productDao.GetProductsByCategoryId(categoryId, batchSize, index));
            }
            while (productList.Count >= (index * batchSize));
            return productList;
        }

        /// <summary>
        /// Pass-through to the specification type DAO for a comma-style list of content ids of the
        /// given content type.
        /// </summary>
        public ContentSpecificationTypeInformationCollection GetSpecificationsByContentTypeIdContentIdList(ContentType contentType, string contentIdList)
        {
            return DaoFactory.CreateDao<ISpecificationTypeDao>().GetContentSpecificationTypeInformationCollectionByContentTypeIdContentIdList(contentType, contentIdList);
        }

        public void SaveContentSpecificationType(ContentSpecificationType contentSpecificationType)
        {
            DaoFactory.CreateDao<IContentSpecificationTypeDao>().Save(contentSpecificationType);
        }

        public void DeleteContentSpecificationType(int contentSpecificationTypeId)
        {
            DaoFactory.CreateDao<IContentSpecificationTypeDao>().DeleteById(contentSpecificationTypeId);
        }

        public ContentSpecificationTypeCollection GetContentSpecificationTypesByContentIdContentType(ContentType contentType, int contentId)
        {
            return DaoFactory.CreateDao<IContentSpecificationTypeDao>().GetContentSpecificationTypesByContentIdContentType(contentType, contentId);
        }

        /// <summary>
        /// Removes the site's content-to-specification links through the content specification type
        /// DAO.
        /// </summary>
        public void DeleteContentSpecificationBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IContentSpecificationTypeDao>().DeleteContentToSpecificationBySiteId(siteId);
        }

        /// <summary>
        /// Paging and filter arguments (start/end index, orphan id and name) are forwarded
        /// unchanged to the DAO.
        /// </summary>
        public ProductCollection GetOrphanedProductsBySiteId(int siteId, int startIndex, int endIndex, int orphanProductId, string orphanProductName)
        {
            return DaoFactory.CreateDao<IProductDao>().GetOrphanedProductsBySiteId(siteId, startIndex, endIndex, orphanProductId, orphanProductName);

        }

        /// <summary>
        /// siteId is nullable and forwarded as is, so a null site is left for the DAO to interpret.
        /// </summary>
        public ProductRatingInformationCollection GetProductContentRatings(int? siteId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductContentRatings(siteId, startIndex, endIndex);
        }

        public VendorCollection GetManufacturersByProductIdList(string productIdList)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetManufacturersByProductIdList(productIdList);
        }

        /// <summary>
        /// Builds page metadata for a product, falling back to the category for NoIndex and
        /// overriding Description with the catalog-number text; returns null when neither lookup
        /// yields anything to use.
        /// </summary>
        public ContentMetadata GetProductMetadata(int productId, int categoryId, int pageId)
        {
            ContentMetadata productMetadata = null;
            ContentService contentService = ServiceFactory.CreateService<ContentService>();
            if (productId > 0)
            {
                // Product metadata is requested with content type code 2 and the product id.
                productMetadata = contentService.GetContentMetadata(2, productId, pageId);
            }
            // Equivalent to categoryId > 0 and (no product metadata or a blank product NoIndex),
            // so a non-blank product NoIndex is never overwritten by the category's.
            if ((categoryId > 0 && productMetadata != null && string.IsNullOrWhiteSpace(productMetadata.NoIndex)) ||
                (categoryId > 0 && productMetadata == null))
            {
                // Category metadata is requested with content type code 1; only its NoIndex value
                // is copied, other category fields are ignored.
                ContentMetadata categoryMetadata = contentService.GetContentMetadata(1, categoryId, pageId);
                if (categoryMetadata != null && !string.IsNullOrWhiteSpace(categoryMetadata.NoIndex))
                {
                    if (productMetadata == null)
                    {
                        productMetadata = new ContentMetadata();
                    }
                    productMetadata.NoIndex = categoryMetadata.NoIndex;
                }
            }

            // Needs both ids because the description's gate is a category parameter; a blank
            // result leaves any existing Description untouched.
            if ((productId > 0) && (categoryId > 0))
            {
                string description = ServiceFactory.CreateService<ProductService>().GetProductMetaDescriptionWithCatalogNumber(productId, categoryId);
                if (!string.IsNullOrWhiteSpace(description))
                {
                    if (productMetadata == null)
                    {
                        productMetadata = new ContentMetadata();
                    }
                    productMetadata.Description = description;
                }
            }

            return productMetadata;
        }

        /// <summary>
        /// Returns an empty string unless the category's IncludeCatalogNumberInSeoTags parameter
        /// contains the token and the product exists.
        /// </summary>
        public string GetProductMetaDescriptionWithCatalogNumber(int productId, int categoryId)
        {
            string seoDescription = string.Empty;
            CategoryParameter categoryParameter = _categoryService.GetCategoryParameter(categoryId, ParameterType.IncludeCatalogNumberInSeoTags);
            string format = "{0}{1} from {2}";
            // The value is split on commas without trimming and compared case-sensitively, so "A,
            // IncludeInTitleAndDesc" (with a space) does not match.
            if (categoryParameter != null && !string.IsNullOrEmpty(categoryParameter.ParameterValue)
               && categoryParameter.ParameterValue.Split(',').Contains("IncludeInTitleAndDesc"))
            {
                Product product = DaoFactory.CreateDao<IProductDao>().GetById(productId);
                if (product != null)
                {
                    string modelNumber = string.Empty;
                    string vendorName = string.Empty;

                    // Only the first vendor returned for the product is used; with none, the text
                    // ends with "from " and an empty name.
                    Vendor vendor = DaoFactory.CreateDao<IVendorDao>().GetVendorsByProductId(productId).FirstOrDefault();
                    if (vendor != null)
                    {
                        vendorName = vendor.Name;
                    }

                    if (!string.IsNullOrWhiteSpace(product.CatalogNumber))
                    {
                        modelNumber = string.Format("({0})", product.CatalogNumber);
                    }

                    // The format has no space before the catalog part: product "Pump", catalog
                    // number "P-7", vendor "Supplier" gives "Pump(P-7) from Supplier", and a blank
                    // catalog number gives "Pump from Supplier".
                    seoDescription = string.Format(format, product.Name, modelNumber, vendorName);
                }
            }

            return seoDescription;
        }

        public ProductVendorCollection GetProductVendorsBatchByVendorId(int vendorId, bool enabledStatus, int? batchSize)
        {

            return DaoFactory.CreateDao<IProductVendorDao>().GetProductVendorByVendorIdBatchSize(vendorId, enabledStatus, batchSize);

        }

        /// <summary>
        /// Syncs category enabled state after a vendor is enabled or disabled; handledCategories
        /// lets several calls share one set of categories already processed.
        /// </summary>
        public void UpdateProductCategoryEnabledStatusByVendorEnabledStatus(int vendorId, bool enableVendor, List<Category> handledCategories, int? batchSize)
        {
            // Taken before UpdateProductStatusByVendor runs, so it holds the vendor's product rows
            // whose status was the opposite of enableVendor at that moment.
            ProductVendorCollection disabledProductVendors = GetProductVendorsBatchByVendorId(vendorId, !enableVendor, batchSize);

            UpdateProductStatusByVendor(vendorId, enableVendor, batchSize);
            // A null list is replaced by a local one, so the caller sees no record of handled
            // categories in that case.
            if (handledCategories == null)
            {
                handledCategories = new List<Category>();
            }
            

            CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
            foreach (ProductVendor productVendor in disabledProductVendors)
            {
                foreach (Category category in categoryService.GetCategoriesByProductId(productVendor.ProductId))
                {
                    // Each category id is acted on at most once per list; a category already in
                    // the wanted state is still added, so later rows skip it too.
                    if (handledCategories.Count(c => c.Id == category.Id) == 0)
                    {
                        // Enabling turns on a disabled category's hierarchy; disabling only goes
                        // through DisableCategoryHierarchyWithoutEnabledItems, which is given the
                        // category to decide on.
                        if (enableVendor && category.Enabled == false)
                        {
                            categoryService.EnableCategoryHierarchy(category);
                        }
                        else if (!enableVendor && category.Enabled == true)
                        {
                            categoryService.DisableCategoryHierarchyWithoutEnabledItems(category);
                        }
                        handledCategories.Add(category);
                    }
                }
            }
        }


        /// <summary>
        /// Flags every product linked to the article through content-to-content links so its search
        /// content is marked as modified, saving each one separately.
        /// </summary>
        public void UpdateSearchContentModifiedProductsByArticle(int articleId)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            Product product;
            // The article id is formatted with the invariant culture for the lookup's string
            // parameter.
            foreach (ContentToContent entity in _contentService.GetContentToContentCollection(ContentType.Product, ContentType.Article, articleId.ToString(CultureInfo.InvariantCulture)))
            {
                product = GetProduct(entity.AssociatedContentId);
                // Links whose product no longer loads are skipped.
                if (product != null)
                {
                    product.SearchContentModified = true;
                    SaveProduct(product);
                }
            }

        }

        public int GetNonePayingVendorCount(int categoryId)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetNonePayingVendorCount(categoryId);
        }

        /// <summary>
        /// Result is keyed by int, as returned by the specification DAO for the product ids string.
        /// </summary>
        public Dictionary<int, Specification> GetSpecificationsBySpecificationType(string productIds, string specificationType, int siteId)
        {
            return DaoFactory.CreateDao<ISpecificationDao>().GetSpecifications(ContentType.Product, productIds, specificationType, siteId);
        }

        public void SaveProductCompletenessFactor(ProductCompletenessFactor factor)
        {
            DaoFactory.CreateDao<IProductCompletenessFactorDao>().Save(factor);
        }

        public void DeleteProductCompletenessFactor(int factorId)
        {
            DaoFactory.CreateDao<IProductCompletenessFactorDao>().DeleteById(factorId);
        }

        public ProductCompletenessFactor GetProductCompletenessFactor(int id)
        {
            return DaoFactory.CreateDao<IProductCompletenessFactorDao>().GetById(id);
        }

        /// <summary>
        /// The two overloads differ only in whether factors are narrowed to one factorContentType.
        /// </summary>
        public ProductCompletenessFactorCollection GetProductCompletenessFactors(ContentType contentType, int contentId)
        {
            return DaoFactory.CreateDao<IProductCompletenessFactorDao>().GetProductCompletenessFactors(contentType, contentId);
        }

        public ProductCompletenessFactorCollection GetProductCompletenessFactors(ContentType contentType, int contentId, ContentType factorContentType)
        {
            return DaoFactory.CreateDao<IProductCompletenessFactorDao>().GetProductCompletenessFactors(contentType, contentId, factorContentType);
        }

        /// <summary>
        /// Looks up the single factor linking one content item to one factor content item.
        /// </summary>
        public ProductCompletenessFactor GetProductCompletenessFactor(ContentType contentType, int contentId, ContentType factorContentType, int factorContentId)
        {
            return DaoFactory.CreateDao<IProductCompletenessFactorDao>().GetProductCompletenessFactor(contentType, contentId, factorContentType, factorContentId);
        }

        public Dictionary<int, ProductVendorPriceCollection> GetProductVendorPriceCollectionByProductIdList(string productIds)
        {
            return DaoFactory.CreateDao<IProductVendorPriceDao>().GetProductVendorPriceCollectionByProductIdList(productIds);
        }

        public Dictionary<int, SpecificationCollection> GetContentSpecificationsByContentTypeContentIdList(ContentType contentType, ContentType itemContentType, int categoryId, string contentIdList)
        {
            return DaoFactory.CreateDao<ISpecificationDao>().GetContentSpecificationsByContentTypeContentIdList(contentType, itemContentType, categoryId, contentIdList);
        }

        /// <summary>
        /// Creates an enabled specification type named "SEO Description" for the site; nothing here
        /// checks whether one already exists.
        /// </summary>
        public void SaveSeoDescriptionSpecificationType(int siteId)
        {
            SpecificationType specificationType = new SpecificationType();
            specificationType.SpecType = "SEO Description";
            specificationType.SiteId = siteId;
            specificationType.Enabled = true;
            SaveSpecificationType(specificationType);
        }

        /// <summary>
        /// Makes an enabled Url whose negative Id differs from every Url id in the list, so it
        /// can't collide with the existing entries.
        /// </summary>
        public Url GetProductUrlForProductInfoModel(ProductUrlInformationCollection productUrlInfoList)
        {
            Url url = new Url();
            url.Enabled = true;
            if (productUrlInfoList.Count == 0)
            {
                url.Id = -1;
            }
            else
            {
                // If all ids are positive the negated minimum is used, e.g. ids {5, 9} give -5;
                // otherwise the next lower value is used, e.g. ids {-3, 7} give -4; an empty list
                // gives -1.
                int minUrlId = productUrlInfoList.Min(p => p.Url.Id);

                if (minUrlId > 0)
                {
                    url.Id = -1 * minUrlId;
                }
                else
                {
                    url.Id = minUrlId - 1;
                }
            }
            return url;
        }

        /// <summary>
        /// Same negative-id scheme as GetProductUrlForProductInfoModel, applied to the action's
        /// existing ActionUrl ids, with the content type and action id filled in.
        /// </summary>
        public ActionUrl GetActionUrlForTabInfoModel(ContentActionUrlInformation contentActionUrlInformation, ContentType contentType)
        {
            ActionUrl actionUrl = new ActionUrl();
            actionUrl.ContentTypeId = (int)contentType;
            actionUrl.Enabled = true;
            actionUrl.ActionId = contentActionUrlInformation.Action.Id;
            if (contentActionUrlInformation.ActionUrlInformationList.Count == 0)
            {
                actionUrl.Id = -1;
            }
            else
            {
                // Ids {4, 8} give -4, ids {-2, 8} give -3, and an empty list gives -1.
                int minActionUrlId = contentActionUrlInformation.ActionUrlInformationList.Min(a => a.ActionUrl.Id);

                if (minActionUrlId > 0)
                {
                    actionUrl.Id = -1 * minActionUrlId;
                }
                else
                {
                    actionUrl.Id = minActionUrlId - 1;
                }
            }
            return actionUrl;
        }

        public VendorCollection GetUnindexedVendorsWithPaging(int siteId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetUnindexedVendorsWithPaging(siteId, startIndex, endIndex);
        }

        /// <summary>
        /// Builds "name [catalog number] [quantity] [from vendor]"; with categoryId &lt;= 0 only
        /// the name and vendor parts can appear, and a missing product yields an empty string.
        /// </summary>
        public string GetProductSeoTagContent(int productid, int categoryId)
        {
            Product product = GetProduct(productid);
            StringBuilder sb = new StringBuilder();
            if (product != null)
            {
                sb.Append(product.Name);
                if (categoryId > 0)
                {
                    ICategoryService categoryService = ServiceFactory.CreateService<CategoryService>();

                    // The catalog number is added only when the category enables it and the name
                    // does not already contain it, ignoring case.
                    if (!string.IsNullOrWhiteSpace(product.CatalogNumber))
                    {
                        CategoryParameter categoryParameter = categoryService.GetCategoryParameter(categoryId, ParameterType.IncludeCatalogNumberInSeoTags);
                        if (categoryParameter != null && !string.IsNullOrEmpty(categoryParameter.ParameterValue)
                           && categoryParameter.ParameterValue.Split(',').Contains("IncludeInTitleAndDesc"))
                        {
                            if (product.Name.IndexOf(product.CatalogNumber, StringComparison.InvariantCultureIgnoreCase) == -1)
                            {
                                sb.AppendFormat(" {0}", product.CatalogNumber);
                            }
                        }
                    }

                    // The quantity part is gated by its own category parameter, separately from
                    // the catalog number, with the same token and the same not-already-in-name
                    // check.
                    CategoryParameter cp = categoryService.GetCategoryParameter(categoryId, ParameterType.IncludeQuantityInSeoTags);
                    if (cp != null && !string.IsNullOrEmpty(cp.ParameterValue)
                       && cp.ParameterValue.Split(',').Contains("IncludeInTitleAndDesc"))
                    {
                        string quantity = GetQuantitySpecificationValue(productid);
                        if (!string.IsNullOrWhiteSpace(quantity) && product.Name.IndexOf(quantity, StringComparison.InvariantCultureIgnoreCase) == -1)
                        {
                            sb.AppendFormat(" {0}", quantity);
                        }
                    }
                }
                // The vendor comes from GetManufacturer for the product; e.g. "Pump", "P-7",
                // quantity "12 pack", vendor "Supplier" give "Pump P-7 12 pack from Supplier".
                Vendor vendor = GetManufacturer(productid);
                if (vendor != null)
                {
                    sb.AppendFormat(" from {0}", vendor.Name);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same assembly as the product overload, taking name and catalog number from the archived
        /// record and the vendor from its VendorId rather than from GetManufacturer.
        /// </summary>
        public string GetProductSeoTagContent(ArchivedProduct archivedProduct, int categoryId)
        {
            StringBuilder sb = new StringBuilder();
            if (archivedProduct != null)
            {
                sb.Append(archivedProduct.ProductName);
                if (categoryId > 0)
                {
                    ICategoryService categoryService = ServiceFactory.CreateService<CategoryService>();

                    if (!string.IsNullOrWhiteSpace(archivedProduct.CatalogNumber))
                    {
                        CategoryParameter categoryParameter = categoryService.GetCategoryParameter(categoryId, ParameterType.IncludeCatalogNumberInSeoTags);
                        if (categoryParameter != null && !string.IsNullOrEmpty(categoryParameter.ParameterValue)
                           && categoryParameter.ParameterValue.Split(',').Contains("IncludeInTitleAndDesc"))
                        {
                            if (archivedProduct.ProductName.IndexOf(archivedProduct.CatalogNumber, StringComparison.InvariantCultureIgnoreCase) == -1)
                            {
                                sb.AppendFormat(" {0}", archivedProduct.CatalogNumber);
                            }
                        }
                    }
                    CategoryParameter cp = categoryService.GetCategoryParameter(categoryId, ParameterType.IncludeQuantityInSeoTags);
                    if (cp != null && !string.IsNullOrEmpty(cp.ParameterValue) && cp.ParameterValue.Split(',').Contains("IncludeInTitleAndDesc"))
                    {
                        // The quantity still comes from the live product's specifications, looked
                        // up by the archived record's ProductId.
                        string quantity = GetQuantitySpecificationValue(archivedProduct.ProductId);

                        if (!string.IsNullOrWhiteSpace(quantity) && archivedProduct.ProductName.IndexOf(quantity, StringComparison.InvariantCultureIgnoreCase) == -1)
                        {
                            sb.AppendFormat(" {0}", quantity);
                        }
                    }
                }

                Vendor vendor = GetVendor(archivedProduct.VendorId);
                if (vendor != null)
                {
                    sb.AppendFormat(" from {0}", vendor.Name);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the value of the first specification whose type is flagged IsQuantity, or an
        /// empty string when there is none or it has no Specification.
        /// </summary>
        private string GetQuantitySpecificationValue(int productid)
        {
            SpecificationInformationCollection specificationInfoList = GetSpecificationInformation(ContentType.Product, productid);
            string quantityVal = string.Empty;
            SpecificationInformation si = specificationInfoList.FirstOrDefault(x => x.SpecificationType.IsQuantity);
            if (si != null && si.Specification != null)
            {
                quantityVal = si.Specification.SpecificationValue;
            }
            return quantityVal;
        }

        /// <summary>
        /// Maps a vendor id list to top-level vendors: vendors without a parent are kept, vendors
        /// with a parent are replaced by that parent.
        /// </summary>
        public VendorCollection GetParentVendorsIfAvailable(string childVendorIdList)
        {
            VendorCollection allParentVendors = new VendorCollection();
            if (!string.IsNullOrEmpty(childVendorIdList))
            {
                VendorCollection childVendorList = GetVendorsByIds(childVendorIdList);
                // Top-level vendors from the input are added without a duplicate check; only the
                // fetched parents are deduplicated.
                allParentVendors.AddRange(childVendorList.Where(v => !v.ParentVendorId.HasValue));
                if (childVendorList.Where(v => v.ParentVendorId.HasValue).Any())
                {
                    // The parent id string may repeat an id when several children share a parent;
                    // the Id check below keeps each parent once, e.g. input 3 (top-level), 4 and 5
                    // (both under 3) yields just vendor 3.
                    string parentVendorIds = StringHelper.GetCommaSeparatedString<int>
                        (childVendorList.Where(v => v.ParentVendorId.HasValue).Select(v => (int)v.ParentVendorId));

                    foreach (Vendor parent in GetVendorsByIds(parentVendorIds))
                    {
                        if (allParentVendors.FirstOrDefault(fv => fv.Id == parent.Id) == null)
                        {
                            allParentVendors.Add(parent);
                        }
                    }
                }
            }
            return allParentVendors;
        }

        /// <summary>
        /// Any non-empty VendorProfileDisplayOptions value counts as active; the content of the
        /// value is not inspected, and ids &lt;= 0 return false without a lookup.
        /// </summary>
        public bool IsTabbedVendorProfileActive(int vendorId)
        {
            bool isTabbedVendorProfileActive = false;
            if (vendorId > 0)
            {
                VendorParameter vendorParameter = GetVendorParameter(vendorId, ParameterType.VendorProfileDisplayOptions);
                if (vendorParameter != null && !string.IsNullOrEmpty(vendorParameter.ParameterValue))
                {
                    isTabbedVendorProfileActive = true;
                }
            }
            return isTabbedVendorProfileActive;
        }

        /// <summary>
        /// Resolves the ids to top-level vendors via GetParentVendorsIfAvailable, then keeps only
        /// those with an active tabbed profile; one parameter lookup per vendor.
        /// </summary>
        public VendorCollection GetAvailableParentAndChildVendorsWithTabbedProfile(string vendorIds)
        {
            VendorCollection parentAndChildVendors = GetParentVendorsIfAvailable(vendorIds);
            VendorCollection potentialParentAndChildVendors = new VendorCollection();
            foreach (Vendor vendor in parentAndChildVendors)
            {
                if (IsTabbedVendorProfileActive(vendor.Id))
                {
                    potentialParentAndChildVendors.Add(vendor);
                }
            }
            return potentialParentAndChildVendors;
        }

        /// <summary>
        /// Groups vendors under their parents: top-level input vendors become keys with empty
        /// lists, and each child is added under its parent's key, fetching the parent when it was
        /// not in the input.
        /// </summary>
        public Dictionary<Vendor, VendorCollection> GetChildVendorsOrganizedByParentVendor(string childVendorIds)
        {
            Dictionary<Vendor, VendorCollection> childrenByParentVendorList = new Dictionary<Vendor, VendorCollection>();

            VendorCollection childVendorList = GetVendorsByIds(childVendorIds);
            
            foreach (Vendor childVendor in childVendorList.Where(v => !v.ParentVendorId.HasValue))
            {
                if (!childrenByParentVendorList.Keys.Contains(childVendor))
                {
                    childrenByParentVendorList.Add(childVendor, new VendorCollection());
                }
            }


            foreach (Vendor childVendor in childVendorList.Where(v => v.ParentVendorId.HasValue))
            {
                // Keys are matched by Id here rather than through the dictionary's own key lookup,
                // so a parent already present from the input is found even as a different object.
                if (childrenByParentVendorList.Keys.FirstOrDefault(v => v.Id == (int)childVendor.ParentVendorId) != null)
                {
                    childrenByParentVendorList[childrenByParentVendorList.Keys.FirstOrDefault(v => v.Id == childVendor.ParentVendorId.Value)].Add(childVendor);
                }
                else
                {
                    // A parent fetched here becomes a new key; a later child with the same parent
                    // finds it via the Id match above, e.g. input 3 (top-level), 4 (under 3) and 6
                    // (under 8) gives {3: [4], 8: [6]}.
                    Vendor parentVendor = GetVendor(childVendor.ParentVendorId.Value);
                    // Children whose parent cannot be loaded are left out of the result entirely.
                    if (parentVendor != null)
                    {
                        childrenByParentVendorList.Add(parentVendor, new VendorCollection());
                        childrenByParentVendorList[parentVendor].Add(childVendor);
                    }
                }
            }
            return childrenByParentVendorList;
        }
    }

  
}
