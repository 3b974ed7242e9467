/*
 * Service operations for vendors, vendor parameters, product-vendor links, product relations,
 * multimedia items and bulk product uploads. Most methods create a fresh DAO through DaoFactory on
 * each call and pass their arguments straight to it, so they share no state between calls. A few
 * methods add logic on top. A vendor's enabled-flag change cascades to categories, and a product's
 * enabled-flag change cascades to content-based articles. Multimedia items and their settings are
 * saved or deleted inside a TransactionScope. Request-information flags are resolved from
 * parameters stored at product, vendor, category and site level. Bulk uploads run one transaction
 * per product and report failures together at the end.
 */
using System;
using System.Globalization;
using System.Text;
using System.Transactions;
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Helpers;

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        #region Specification

        /// <summary>
        /// Resolves a specification type by site and name through ISpecificationTypeDao. Whatever
        /// the DAO returns, including null, is passed back unchanged.
        /// </summary>
        public SpecificationType GetSpecificationType(int siteId, string specificationName)
        {
            return DaoFactory.CreateDao<ISpecificationTypeDao>().GetSpecificationType(siteId, specificationName);            
        }

        #endregion 
       
        #region Vendor

        /// <summary>
        /// Saves a vendor and, for an existing vendor whose Enabled flag changed, asks
        /// CategoryService to update the affected categories.
        /// </summary>
        public void SaveVendor(Vendor vendor)
        {           
            IVendorDao dao = DaoFactory.CreateDao<IVendorDao>();
            Vendor oldVendor = null;
            // An Id of zero or less marks a vendor that has not been stored yet, so there is no
            // earlier state to compare and no cascade can follow.
            if (vendor.Id > 0)
            {
                // The stored copy is read before the save below, so it holds the Enabled value as
                // it was before this change.
                oldVendor = dao.GetById(vendor.Id);
            }
            dao.Save(vendor);
            // The cascade runs only when an earlier copy was found and the flag actually differs.
            // Saving a vendor with Enabled unchanged, or a new vendor, touches no categories.
            if (oldVendor != null && vendor.Enabled != oldVendor.Enabled)
            {
                CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
                categoryService.SaveCategoriesWhenVendorEnabledStatusChanged(vendor);
            }
        }

        #endregion

        #region VendorParameter

        /// <summary>
        /// Saves a single vendor parameter. The DAO decides whether this inserts or updates.
        /// </summary>
        public void SaveVendorParameter(VendorParameter vendorParameter)
        {
            DaoFactory.CreateDao<IVendorParameterDao>().Save(vendorParameter);
        }

        /// <summary>
        /// Removes one vendor parameter by the parameter's own Id, not by the vendor Id.
        /// </summary>
        public void DeleteVendorParameterById(int parameterId)
        {
            DaoFactory.CreateDao<IVendorParameterDao>().DeleteById(parameterId);
        }

        #endregion 


        #region ProductVendor

        /// <summary>
        /// Deletes the product-vendor link. Its prices are removed separately through
        /// DeleteProductVendorPriceByProductVendor.
        /// </summary>
        public void DeleteProductVendor(ProductVendor productVendor)
        {
            DaoFactory.CreateDao<IProductVendorDao>().Delete(productVendor);
        }

        /// <summary>
        /// Only the link's Id is read, so the argument must be non-null. All price rows belonging
        /// to that link are removed in a single DAO call.
        /// </summary>
        public void DeleteProductVendorPriceByProductVendor(ProductVendor productVendor)
        {
            DaoFactory.CreateDao<IProductVendorPriceDao>().DeleteProductVendorPriceByProductVendorId(productVendor.Id);
        }

        #endregion

        #region ProductToProduct

        /// <summary>
        /// Deletes a product-to-product relation row.
        /// </summary>
        public void DeleteProductToProduct(ProductToProduct productToProduct)
        {
            DaoFactory.CreateDao<IProductToProductDao>().Delete(productToProduct); 
        }

        /// <summary>
        /// Returns the price rows stored for one product-vendor link.
        /// </summary>
        public ProductVendorPriceCollection GetProductVendorPriceByProductVendorId(int productVendorId)
        {
            return DaoFactory.CreateDao<IProductVendorPriceDao>().GetProductVendorPrices(productVendorId);
        }

        /// <summary>
        /// Returns every vendor link for a product. LeadEnabled(int) walks this same list.
        /// </summary>
        public ProductVendorCollection GetProductVendorsByProductId(int productId)
        {
            ProductVendorCollection collection = DaoFactory.CreateDao<IProductVendorDao>().GetProductVendorsByProductId(productId);
            return collection;
        }
        /// <summary>
        /// Returns every product link for one vendor.
        /// </summary>
        public ProductVendorCollection GetProductVendorsByVendorId(int vendorId)
        {
            ProductVendorCollection collection = DaoFactory.CreateDao<IProductVendorDao>().GetProductVendorsByVendorId(vendorId);
            return collection;
        }

        /// <summary>
        /// The vendor Ids arrive as one string that is passed on unparsed, so its format is
        /// whatever the DAO expects.
        /// </summary>
        public ProductVendorCollection GetProductVendorsByVendorIds(string vendorIds)
        {
            return DaoFactory.CreateDao<IProductVendorDao>().GetProductVendorsByVendorIds(vendorIds);
        }

        /// <summary>
        /// Plain save of a product-vendor link without touching any content-modified state.
        /// </summary>
        public void SaveProductVendor(ProductVendor productVendor)
        {
            DaoFactory.CreateDao<IProductVendorDao>().Save(productVendor);
        }

        /// <summary>
        /// Overload that hands the contentModified flag to the DAO along with the link.
        /// </summary>
        public void SaveProductVendor(ProductVendor productVendor, bool contentModified)
        {
            DaoFactory.CreateDao<IProductVendorDao>().SaveWithContentModifiedStatus(productVendor, contentModified);
        }

        #endregion ProductVendor

        #region ProductModel 

        /// <summary>
        /// Saves a product model.
        /// </summary>
        public void SaveModel(Model model)
        {
            DaoFactory.CreateDao<IModelDao>().Save(model);
        }

        /// <summary>
        /// Saves a relation between two products and then flags both sides as content-modified.
        /// </summary>
        public void SaveProductToProduct(ProductToProduct productToProduct)
        {
            DaoFactory.CreateDao<IProductToProductDao>().Save(productToProduct);
            // Both Ids are joined into one comma-separated list; for example, ProductId 12 and
            // ParentProductId 40 give "12,40".
            UpdateProductContentModifiedStatus(string.Format("{0},{1}", productToProduct.ProductId, productToProduct.ParentProductId), true);
        }

        /// <summary>
        /// Returns the generic product configured for a category.
        /// </summary>
        public Product GetGenericProductByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetGenericProductByCategoryId(categoryId);
        }

        #endregion

        #region Product
        /// <summary>
        /// Deletes a product row by Id. No cascade to related data happens at this level.
        /// </summary>
        public void DeleteProduct(int productId)
        {
            IProductDao dao = DaoFactory.CreateDao<IProductDao>();
            dao.DeleteById(productId);
        }
        #endregion 

        #region UploadedProduct

       
         /// <summary>
         /// Loads all uploaded products that share one batch Id.
         /// </summary>
         public UploadedProductCollection GetUploadedProductCollectionByBatchId(string batchId)
         {
             IUploadedProductDao dao = DaoFactory.CreateDao<IUploadedProductDao>();
             return dao.GetUploadedProductCollectionByBatchId(batchId);
         }

         /// <summary>
         /// Deletes one uploaded product record.
         /// </summary>
         public void DeleteUploadedProduct(UploadProduct uploadedProduct)
         {
             IUploadedProductDao dao = DaoFactory.CreateDao<IUploadedProductDao>();
             dao.Delete(uploadedProduct);
         }

         
        #endregion

        /// <summary>
        /// Deletes a product model.
        /// </summary>
        public void DeleteModel(Model productModel)
         {
             IModelDao dao = DaoFactory.CreateDao<IModelDao>();
             dao.Delete(productModel);
         }

        /// <summary>
        /// Lists all specification types for a site.
        /// </summary>
        public SpecificationTypeCollection GetSpecificationTypesBySiteId(int siteId)
        {
            ISpecificationTypeDao dao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            return dao.GetSpecificationTypesBySiteId(siteId);
        }

        /// <summary>
        /// Keeps articles in line with a product's Enabled flag. When the flag changes, every
        /// article associated with the product whose article type is content-based receives the
        /// product's new Enabled value and is saved.
        /// </summary>
        public void OnProductSave(Product newProduct, Product oldProduct)
        {
            ArticleService articleService;
            ContentService contentService;
            ArticleType articleType;
            ContentToContent fromContentAndToContent;
            Article article;

            bool status;
            bool productDisableHasChanged = false;

            // A null oldProduct means there is nothing to compare against, so no article is
            // touched.
            if (oldProduct != null)
            {
                status = newProduct.Enabled;
                if (newProduct.Enabled != oldProduct.Enabled)
                {
                    productDisableHasChanged = true;
                }
                if (productDisableHasChanged)
                {
                    articleService = ServiceFactory.CreateService<ArticleService>();
                    contentService = ServiceFactory.CreateService<ContentService>();
                    // Looks up article-to-product associations for this product on the product's
                    // own site.
                    ContentToContentCollection collection = contentService.GetContentAssociations(ContentType.Article, ContentType.Product, newProduct.Id, newProduct.SiteId);
                    for (int i = 0; i < collection.Count; i++)
                    {
                        fromContentAndToContent = collection[i];
                        // Associations whose article or article type cannot be loaded are skipped
                        // rather than failing the loop.
                        article = articleService.GetArticle(fromContentAndToContent.ContentId);
                        if (article != null)
                        {
                            articleType = articleService.GetArticleType(article.TypeId);
                            if (articleType != null)
                            {
                                // Articles of types that are not content-based keep their own
                                // Enabled state.
                                if (articleType.ContentBased)
                                {
                                    article.Enabled = status;
                                    articleService.SaveArticle(article);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Paged related-product query. Row bounds, the nullable partialLeadEnabled filter and the
        /// location are passed to the DAO as given.
        /// </summary>
        public ProductCollection GetRelatedProducts(int categoryId, int manufacturerId, int productId, int startRowIndex, int endRowIndex, bool? partialLeadEnabled, GeoLocation geoLocation)
        {
            return DaoFactory.CreateDao<IProductDao>().GetRelatedProducts(categoryId, manufacturerId, productId, startRowIndex, endRowIndex, partialLeadEnabled, geoLocation);
        }

        /// <summary>
        /// Returns the parameter of the given type for a vendor, or whatever the DAO yields when
        /// none exists. Callers below treat null as "not set".
        /// </summary>
        public VendorParameter GetVendorParameter(int vendorId, ParameterType parameterType)
        {
            return DaoFactory.CreateDao<IVendorParameterDao>().GetVendorParameterByVendorIdParameterType(vendorId, parameterType);
        }

        /// <summary>
        /// Same lookup as GetVendorParameter, but for product-level parameters.
        /// </summary>
        public ProductParameter GetProductParameter(int productId, ParameterType parameterType)
        {
            return DaoFactory.CreateDao<IProductParameterDao>().GetProductParameter(productId, parameterType);
        }

        /// <summary>
        /// Loads a product's multimedia items and then wraps each one with its settings.
        /// </summary>
        public MultimediaEntryCollection GetMultimediaEntryCollection(int productId)
        {
            ProductMultimediaItemCollection collection = GetMultimediaItems(productId);
            return GetMultimediaEntries(collection);
        }

        public ProductMultimediaItemCollection GetMultimediaItems(int productId)
        {
            // Returns the raw multimedia items of a product without their settings.
            return DaoFactory.CreateDao<IProductMultimediaItemDao>().GetProductMultimediaItems(productId);
        }

        public ProductMultimediaItemSettingCollection GetProductMultimediaItemSettings(int multimediaItemId)
        {
            // Returns the settings rows of one multimedia item.
            return DaoFactory.CreateDao<IProductMultimediaItemSettingDao>().GetProductMultimediaItemSettings(multimediaItemId);
        }

        /// <summary>
        /// Pairs each item with its settings in input order. This costs one settings query per
        /// item, and an empty input yields an empty collection.
        /// </summary>
        public MultimediaEntryCollection GetMultimediaEntries(ProductMultimediaItemCollection multimediaItemCollection)
        {
            MultimediaEntryCollection collection = new MultimediaEntryCollection();
            ProductMultimediaItemSettingCollection productMultimediaItemSettingCollection;
            MultimediaEntry multimediaEntry;

            foreach (ProductMultimediaItem productMultimediaItem in multimediaItemCollection)
            {
                productMultimediaItemSettingCollection = GetProductMultimediaItemSettings(productMultimediaItem.Id);
                multimediaEntry = new MultimediaEntry(productMultimediaItem, productMultimediaItemSettingCollection);
                collection.Add(multimediaEntry);
            }

            return collection;
        }

        /// <summary>
        /// Saves every entry and its settings in one transaction. If any save throws, Complete is
        /// never reached and disposing the scope rolls back all entries.
        /// </summary>
        public void SaveMultimediaEntries(ICollection<MultimediaEntry> multimediaEntries)
        {

            IProductMultimediaItemDao productMultimediaItemDao;
            IProductMultimediaItemSettingDao productMultimediaItemSettingDao;

            // Null or empty input returns at once, without creating DAOs or a transaction.
            if (multimediaEntries != null && multimediaEntries.Count > 0)
            {
                productMultimediaItemDao = DaoFactory.CreateDao<IProductMultimediaItemDao>();
                productMultimediaItemSettingDao = DaoFactory.CreateDao<IProductMultimediaItemSettingDao>();
                using (TransactionScope tx = new TransactionScope())
                {
                    foreach (MultimediaEntry productMultimediaItem in multimediaEntries)
                    {
                        // The item is saved before its settings so its Id, as it stands after this
                        // save, can be copied into each setting.
                        productMultimediaItemDao.Save(productMultimediaItem.MultimediaItem);

                        foreach (ProductMultimediaItemSetting productMultimediaItemSetting in productMultimediaItem.MultimediaItemSettings)
                        {
                            // Overwrites any MultimediaItemId already on the setting, so settings
                            // always follow the item they are grouped with.
                            productMultimediaItemSetting.MultimediaItemId = productMultimediaItem.MultimediaItem.Id;
                            productMultimediaItemSettingDao.Save(productMultimediaItemSetting);
                        }
                    }
                    tx.Complete();
                }
            }
        }

        /// <summary>
        /// Loads one multimedia item by Id.
        /// </summary>
        public ProductMultimediaItem GetProductMultimediaItem(int multimediaItemId)
        {
            return DaoFactory.CreateDao<IProductMultimediaItemDao>().GetById(multimediaItemId);
        }

        /// <summary>
        /// Returns true whenever the save completes; a failure surfaces as an exception, not as
        /// false.
        /// </summary>
        public bool SaveProductMultimediaItem(ProductMultimediaItem productMultimediaItem)
        {
            DaoFactory.CreateDao<IProductMultimediaItemDao>().Save(productMultimediaItem);
            return true;
        }

        /// <summary>
        /// Deletes an item's settings first and then the item, both in one transaction, so either
        /// both deletes commit or neither does.
        /// </summary>
        public void DeleteProductMultimediaItemData(int productMultimediaItemId)
        {
            IProductMultimediaItemDao productMultimediaItemDao;
            IProductMultimediaItemSettingDao productMultimediaItemSettingDao;

            productMultimediaItemDao = DaoFactory.CreateDao<IProductMultimediaItemDao>();
            productMultimediaItemSettingDao = DaoFactory.CreateDao<IProductMultimediaItemSettingDao>();

            using (TransactionScope tx = new TransactionScope())
            {
                productMultimediaItemSettingDao.DeleteProductMultimediaItemSettings(productMultimediaItemId);
                productMultimediaItemDao.DeleteById(productMultimediaItemId);                
                tx.Complete();
            }
        }

        /// <summary>
        /// Returns the link between one product and one vendor, if the DAO finds one.
        /// </summary>
        public ProductVendor GetProductVendor(int productId, int vendorId)
        {
            return DaoFactory.CreateDao<IProductVendorDao>().GetProductVendor(productId, vendorId);
        }

        /// <summary>
        /// Decides whether leads are enabled for a vendor and product. A vendor
        /// ShowRequestInfoButton parameter of "0" disables leads. Otherwise the product-vendor
        /// link's LeadEnabled decides, and the result defaults to true when no link exists. For
        /// example, parameter "1" with a link whose LeadEnabled is false gives false; no parameter
        /// and no link gives true.
        /// </summary>
        public bool LeadEnabled(int vendorId, int productId)
        {
            bool leadEnabled = true;

            VendorParameter vendorParameter = GetVendorParameter(vendorId, ParameterType.ShowRequestInfoButton);
            if (vendorParameter != null)
            {
                // The value is compared as text with "0". Any other value, including an empty one,
                // leaves leads enabled at this step.
                if (vendorParameter.ParameterValue == (0.ToString(CultureInfo.InvariantCulture)))
                {
                    leadEnabled = false;
                }
            }

            // The link is only fetched when the vendor setting did not already switch leads off.
            if (leadEnabled)
            {
                ProductVendor productVendor = GetProductVendor(productId, vendorId);
                if (productVendor != null)
                {
                    leadEnabled = productVendor.LeadEnabled;
                }
            }

            return leadEnabled;
        }

        /// <summary>
        /// Paged query for related products from vendors other than the given one.
        /// </summary>
        public ProductCollection GetRelatedProductsForOtherVendors(int categoryId, int vendorId, int startRowIndex, int endRowIndex, int actionId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetRelatedProductsForOtherVendors(categoryId, vendorId, startRowIndex, endRowIndex, actionId);
        }

        /// <summary>
        /// True if at least one vendor of the product has leads enabled under the same rules as
        /// LeadEnabled(vendorId, productId). With vendor A set to "0" and vendor B having no
        /// parameter and LeadEnabled true, A yields false and B yields true, so the method returns
        /// true.
        /// </summary>
        public bool LeadEnabled(int productId)
        {
            IProductVendorDao productVendorDao = DaoFactory.CreateDao<IProductVendorDao>();
            // With no vendor links the loop never runs and the method returns this initial true.
            bool leadEnabled = true;
            
            ProductVendorCollection productVendorCollection = productVendorDao.GetProductVendorsByProductId(productId);
            VendorParameter vendorParameter;
            
            foreach (ProductVendor productVendor in productVendorCollection)
            {
                // Reset for each vendor so a false from an earlier vendor does not carry into this
                // one.
                leadEnabled = true;
                vendorParameter = GetVendorParameter(productVendor.VendorId, ParameterType.ShowRequestInfoButton);

                if (vendorParameter != null)
                {
                    if (vendorParameter.ParameterValue == (0.ToString(CultureInfo.InvariantCulture)))
                    {
                        leadEnabled = false;
                    }
                }

                if (leadEnabled)
                {
                    leadEnabled = productVendor.LeadEnabled;
                }
                // Returns on the first vendor found with leads enabled. If none qualifies, the
                // loop ends with false from the last vendor checked.
                if (leadEnabled)
                {
                    return leadEnabled;
                }
            }
            return leadEnabled;
        }
        /// <summary>
        /// Removes every multimedia item setting belonging to a site in one DAO call.
        /// </summary>
        public void DeleteProductMultimediaItemSettingsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IProductMultimediaItemSettingDao>().DeleteProductMultimediaItemSettingsBySiteId(siteId);
        }

        /// <summary>
        /// Removes a site's multimedia items; callers that also need settings gone use
        /// DeleteProductMultimediaItemSettingsBySiteId.
        /// </summary>
        public void DeleteProductMultimediaItems(int siteId)
        {
            DaoFactory.CreateDao<IProductMultimediaItemDao>().DeleteProductMultimediaItems(siteId);
        }

        /// <summary>
        /// Only a DisableAllAction parameter with text value "1" reports all actions as disabled. A
        /// missing parameter or any other value gives false.
        /// </summary>
        public bool IsAllActionsDisable(int vendorId)
        {
            bool isAllActionsDisable = false;

            VendorParameter vendorParameter = GetVendorParameter(vendorId, ParameterType.DisableAllAction);
            if (vendorParameter != null)
            {
                if (vendorParameter.ParameterValue == (1.ToString(CultureInfo.InvariantCulture)))
                {
                    isAllActionsDisable = true;
                }
            }

            return isAllActionsDisable;
        }

        /// <summary>
        /// Resolves the request-information-link flag from product, vendor, category and then site
        /// parameters. At each of the first three levels, "1" returns true, "2" defers to the next
        /// level and any other value returns false. A missing parameter also defers. For example,
        /// product "2", no vendor parameter and category "0" give false.
        /// </summary>
        public bool ShowRequestInformationLink(int siteId, int vendorId, int productId, int categoryId)
        {
            bool showRIL = false;

            ProductParameter productParameter = GetProductParameter(productId, ParameterType.ShowRequestInformationLink);
            if (productParameter != null)
            {
                // A product-level "1" wins outright; no later levels are read.
                if (productParameter.ParameterValue == (1.ToString(CultureInfo.InvariantCulture))) 
                {
                    showRIL = true;
                    return showRIL;
                }
                else if (productParameter.ParameterValue == (2.ToString(CultureInfo.InvariantCulture)))
                {

                }
                else
                {
                    // Any product value other than "1" or "2" stops the search with false.
                    return showRIL;
                }
            }

            // This level is only reached when the product parameter is missing or "2".
            VendorParameter vendorParameter = GetVendorParameter(vendorId, ParameterType.ShowRequestInformationLink);
            if (vendorParameter != null)
            {
                if (vendorParameter.ParameterValue == (1.ToString(CultureInfo.InvariantCulture))) 
                {
                    showRIL = true;
                    return showRIL;
                }
                else if (vendorParameter.ParameterValue == (2.ToString(CultureInfo.InvariantCulture)))
                {

                }
                else
                {
                    return showRIL;
                }
            }

            // The category-level parameter is read through CategoryService, with the same
            // "1"/"2"/other rule as the levels above.
            CategoryParameter categoryParameter = ServiceFactory.CreateService<CategoryService>().GetCategoryParameter(categoryId, ParameterType.ShowRequestInformationLink);
            if (categoryParameter != null)
            {
                if (categoryParameter.ParameterValue == (1.ToString(CultureInfo.InvariantCulture))) 
                {
                    showRIL = true;
                    return showRIL;
                }
                else if (categoryParameter.ParameterValue == (2.ToString(CultureInfo.InvariantCulture)))
                {

                }
                else
                {
                    return showRIL;
                }
            }

            // Site level is the last fallback. Only "1" gives true, and a missing parameter or any
            // other value gives false.
            SiteParameter siteParameter = ServiceFactory.CreateService<SiteService>().GetSiteParameter(siteId, ParameterType.ShowRequestInformationLink);
            if (siteParameter != null)
            {
                if (siteParameter.ParameterValue == (1.ToString(CultureInfo.InvariantCulture))) 
                {
                    showRIL = true;
                }
            }

            return showRIL;
        }

        /// <summary>
        /// The product Ids arrive as a single string that is passed on unparsed.
        /// </summary>
        public ProductCollection GetProductsForOtherVendors(int categoryId, string productIds, GeoLocation geoLocation)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsForOtherVendors(categoryId, productIds, geoLocation);
        }

        /// <summary>
        /// Joins the product Ids with commas using invariant formatting and calls the string
        /// overload. For example, Ids 5, 17 and 9 become "5,17,9", and an empty collection passes
        /// an empty string.
        /// </summary>
        public ProductCollection GetProductsForOtherVendors(int categoryId, ProductCollection products, GeoLocation geoLocation)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (Product product in products)
            {
                // A comma is written only before the second and later Ids, so there is no leading
                // or trailing separator.
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(",");
                }

                stringBuilder.Append(product.Id.ToString(CultureInfo.InvariantCulture));
            }
            return GetProductsForOtherVendors(categoryId, stringBuilder.ToString(), geoLocation);
        }

        /// <summary>
        /// Passes the user, action, lead list and result count straight to the DAO.
        /// </summary>
        public ProductCollection GetSimilarProductsRequestedByOtherUsers(int siteId, int userId, int actionId, 
            string leadIds, int numberOfProducts, int categoryId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetSimilarProductsRequestedByOtherUsers(siteId, userId, actionId, leadIds, numberOfProducts, categoryId);
        }

        /// <summary>
        /// Pure pass-through to the DAO; productIds and leadIds are strings in whatever format the
        /// DAO expects.
        /// </summary>
        public ProductCollection GetProductsByOtherUserRequestedListCategoryId(int siteId, 
            int categoryId, int actionId, string productIds, int numberOfProducts, string leadIds, int userId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsByOtherUserRequestedListCategoryId(siteId, categoryId, actionId, productIds, numberOfProducts, leadIds, userId);
        }

        /// <summary>
        /// Returns the placeholder product the DAO keeps for a vendor.
        /// </summary>
        public Product GetDummyProductForVendor(int vendorId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetDummyProductForVendor(vendorId);
        }

        /// <summary>
        /// Applies each uploaded product in its own transaction. A failure rolls back only that
        /// product and the loop goes on, so earlier and later products stay committed. After the
        /// loop, one MelraDexException lists the Ids of every failed product.
        /// </summary>
        public void UpdateBulkProductInformation(BulkProductInformationCollection productInformationCollection)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            ISpecificationDao specificationDao = DaoFactory.CreateDao<ISpecificationDao>();
            IActionContentDao actionContentDao = DaoFactory.CreateDao<IActionContentDao>();
            IProductCategoryDao productCategoryDao = DaoFactory.CreateDao<IProductCategoryDao>();
            List<int> failedProductIdList = new List<int>();
            bool exceptionOccured = false;

            foreach (BulkProductInformation productInformation in productInformationCollection)
            {
                try
                {
                    // Everything for one product is written inside this scope: product row, URL,
                    // specifications, content actions, action URLs, categories and display status.
                    using (TransactionScope scope = new TransactionScope())
                    {
                        //Save product and bulk information
                        productDao.Save(productInformation.Product);
                        // The product is saved before its URL data is handled.
                        UpdateProductUrlInformation(productInformation.Product, productInformation.UrlInformation);
                        
                        foreach (Specification specification in productInformation.Specifications)
                        {
                            specificationDao.Save(specification);
                        }
                        // Deleted content actions are removed before the current ones are saved.
                        foreach (ActionContent contentAction in productInformation.DeletedContentActions)
                        {
                            actionContentDao.Delete(contentAction);
                        }
                        foreach (ActionContent contentAction in productInformation.ContentActions)
                        {
                            actionContentDao.Save(contentAction);
                        }
                        foreach (ContentActionUrlInformation actionUrlInformation in productInformation.ContentActionUrlInformationList)
                        {
                            UpdateActionUrlInformation(productInformation.Product, actionUrlInformation);
                        }
                        foreach (ProductCategory productCategory in productInformation.ProductCategories)
                        {
                            productCategoryDao.Save(productCategory);
                        }
                        // Runs last, so an invalid date range thrown from here still rolls back
                        // everything saved above for this product.
                        UpdateProductDisplayStatus(productInformation.Product, productInformation.ProductDisplayStatus);                        
                        
                        // Without Complete, disposing the scope discards this product's changes.
                        scope.Complete();
                    }
                }
                catch (Exception)
                {
                    // The exception itself is dropped; only the product Id is kept for the final
                    // message.
                    exceptionOccured = true;
                    failedProductIdList.Add(productInformation.Product.Id);
                }
            }

            if (exceptionOccured)
            {
                // Builds the comma-separated Id list shown in the aggregated error.
                string productIdsString = failedProductIdList.GetCommaSeparatedString<int>();
                throw new MelraDexException("Uploading the following products (Ids: " + productIdsString + ") were failed.");
            }            
        }

        /// <summary>
        /// Replaces a product's display status. hasDisplayStatus needs both dates plus a NewRank or
        /// a non-zero SearchRank, and isDisplayStatusNotApplied needs all four empty. With exactly
        /// one stored record, either case deletes it. Then, if at most one record existed and
        /// hasDisplayStatus holds, a new enabled record is saved. With two or more stored records,
        /// or partial input such as a start date alone, nothing changes.
        /// </summary>
        private void UpdateProductDisplayStatus(Product product, ProductDisplayStatus displayStatus)
        {
            ProductDisplayStatusCollection displayStatusCollection = GetProductDisplayStatusListByProductId(product.Id);
            bool hasDisplayStatus = (displayStatus.EndDate.HasValue && displayStatus.StartDate.HasValue && (displayStatus.NewRank.HasValue || displayStatus.SearchRank != 0));
            bool isDisplayStatusNotApplied = (!displayStatus.EndDate.HasValue && !displayStatus.StartDate.HasValue && !displayStatus.NewRank.HasValue && displayStatus.SearchRank == 0);

            // The count was taken before any delete, so a single record that is deleted here still
            // counts as one in the next check.
            if (displayStatusCollection.Count == 1 && (isDisplayStatusNotApplied || hasDisplayStatus))
            {
                DeleteProductDisplayStatusByProductId(product.Id);
            }

            if (displayStatusCollection.Count <= 1 && hasDisplayStatus)
            {
                // The start must be strictly earlier than the end; equal or reversed dates fall
                // through to the exception below.
                if (displayStatus.StartDate.Value < displayStatus.EndDate.Value)
                {                    
                    ProductDisplayStatus newDisplayStatus = new ProductDisplayStatus();
                    newDisplayStatus.ProductId = product.Id;     
                    if (newDisplayStatus != null)
                    {
                        newDisplayStatus.StartDate = displayStatus.StartDate;
                        newDisplayStatus.EndDate = displayStatus.EndDate.Value;

                        if(displayStatus.NewRank.HasValue)
                        {
                            newDisplayStatus.NewRank = displayStatus.NewRank;
                        }
                        // A SearchRank of zero is treated as "not given" and is not copied.
                        if(displayStatus.SearchRank != 0)
                        {
                            newDisplayStatus.SearchRank = displayStatus.SearchRank;
                        }
                        newDisplayStatus.Enabled = true;
                        SaveProductDisplayStatus(newDisplayStatus);
                    }
                    return;
                }
                // Thrown inside the caller's transaction, so this product's whole bulk update is
                // rolled back and its Id is recorded as failed.
                throw new MelraDexException("End date should be greater than start date. for product ID: " + product.Id.ToString());               
            }
        }

        /// <summary>
        /// Removes every display status row for the product.
        /// </summary>
        private void DeleteProductDisplayStatusByProductId(int productId)
        {
            IProductDisplayStatusDao productMultimediaDisplayDao = DaoFactory.CreateDao<IProductDisplayStatusDao>();
            productMultimediaDisplayDao.DeleteProductDisplayStatusByProductId(productId);
        }

        /// <summary>
        /// Updates or removes one product's URL for one action. Only the first entry of
        /// ActionUrlInformationList is read. An empty Url on that entry deletes that ActionUrl.
        /// Otherwise the URL is saved and its updated locations are bound to it. An empty list
        /// removes the product's lone world-wide URL for the action, if there is one.
        /// </summary>
        private void UpdateActionUrlInformation(Product product, ContentActionUrlInformation contentActionUrlInformation)
        {            
            IActionUrlDao actionUrlDao = DaoFactory.CreateDao<IActionUrlDao>();
            IContentLocationDao contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
            ActionUrl existingActionUrl = null;

            if (contentActionUrlInformation.ActionUrlInformationList.Count > 0)
            {
                if (string.IsNullOrEmpty(contentActionUrlInformation.ActionUrlInformationList[0].ActionUrl.Url))
                {
                    existingActionUrl = contentActionUrlInformation.ActionUrlInformationList[0].ActionUrl;
                }
                else
                {
                    actionUrlDao.Save(contentActionUrlInformation.ActionUrlInformationList[0].ActionUrl);
                    foreach (ContentLocation contentLocation in contentActionUrlInformation.ActionUrlInformationList[0].UpdatedLocations)
                    {
                        // Locations are bound to the ActionUrl's Id after the save above.
                        contentLocation.ContentId = contentActionUrlInformation.ActionUrlInformationList[0].ActionUrl.Id;
                        contentLocationDao.Save(contentLocation);
                    }
                }
            }
            else
            {
                ActionUrlCollection actionUrlCollection = actionUrlDao.GetActionUrls(ContentType.Product, product.Id, contentActionUrlInformation.Action.Id);
                // Removal happens only when exactly one URL exists and GeoLocation.IsWorld accepts
                // its four flags. URLs with regional flags, or more than one URL, are left alone.
                if (actionUrlCollection.Count == 1 && GeoLocation.IsWorld(actionUrlCollection[0].Flag1, actionUrlCollection[0].Flag2, actionUrlCollection[0].Flag3, actionUrlCollection[0].Flag4))
                {
                    existingActionUrl = actionUrlCollection[0];
                }
            }

            if (existingActionUrl != null)
            {
                // Content locations are deleted before the ActionUrl row they point to.
                contentLocationDao.DeleteContentLocations(ContentType.ActionUrl, existingActionUrl.Id);
                actionUrlDao.DeleteById(existingActionUrl.Id);
            }
        }
        
        /// <summary>
        /// Same pattern as UpdateActionUrlInformation, applied to the product's own URL. Null
        /// information removes a lone world-wide product URL. An empty UrlText deletes the supplied
        /// ProductUrl. Otherwise the Url, the ProductUrl and its modified locations are saved in
        /// that order.
        /// </summary>
        private void UpdateProductUrlInformation(Product product, ProductUrlInformation urlInformation)
        {     
            IUrlDao urlDao = DaoFactory.CreateDao<IUrlDao>();
            IProductUrlDao productUrlDao = DaoFactory.CreateDao<IProductUrlDao>();
            IContentLocationDao contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
            ProductUrl existingProductUrl = null;

            if (urlInformation != null)
            {
                if (string.IsNullOrEmpty(urlInformation.Url.UrlText))
                {
                    existingProductUrl = urlInformation.ProductUrl;
                }
                else
                {
                    urlDao.Save(urlInformation.Url);
                    // The Url is saved first so its Id can be stored on the ProductUrl before that
                    // row is saved.
                    urlInformation.ProductUrl.UrlId = urlInformation.Url.Id;
                    productUrlDao.Save(urlInformation.ProductUrl);
                    foreach (ContentLocation contentLocation in urlInformation.ModifiedLocations)
                    {
                        // Each modified location is pointed at the ProductUrl's Id after its save.
                        contentLocation.ContentId = urlInformation.ProductUrl.Id;
                        contentLocationDao.Save(contentLocation);
                    }
                }
            }
            else
            {
                ProductUrlCollection productUrlCollection = productUrlDao.GetProductUrls(product.Id);
                // The country-flag test mirrors the action URL case: only a single world-wide
                // entry is removed.
                if (productUrlCollection.Count == 1 && GeoLocation.IsWorld(productUrlCollection[0].CountryFlag1, productUrlCollection[0].CountryFlag2, productUrlCollection[0].CountryFlag3, productUrlCollection[0].CountryFlag4))
                {
                    existingProductUrl = productUrlCollection[0];
                }
            }

            if (existingProductUrl != null)
            {
                // Deletion order is locations, then the ProductUrl, then the Url row it referenced
                // through UrlId.
                contentLocationDao.DeleteContentLocations(ContentType.ProductUrl, existingProductUrl.Id);
                productUrlDao.DeleteById(existingProductUrl.Id);
                urlDao.DeleteById(existingProductUrl.UrlId);
            }
        }

        #region VerticalAnalysis search
        /// <summary>
        /// Specification types used by a vendor's products in a category; liveProductsOnly is
        /// passed to the DAO as a filter.
        /// </summary>
        public SpecificationTypeCollection GetSpecificationTypesByVendorIdCategoryId(int vendorId, int categoryId, int siteId, bool liveProductsOnly)
        {
            ISpecificationTypeDao specificationTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            return specificationTypeDao.GetSpecificationTypesByVendorIdCategoryId(vendorId, categoryId, siteId, liveProductsOnly);
        }

        /// <summary>
        /// isLiveOnly selects between two DAO queries, the enabled-only one when true and the
        /// unfiltered one otherwise.
        /// </summary>
        public SpecificationTypeCollection GetModelSpecificationTypesByProductId(int productId, int siteId, bool isLiveOnly)
        {
            ISpecificationTypeDao dao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            SpecificationTypeCollection modelSpecificationTypeCollection;
            if (!isLiveOnly)
            {
                modelSpecificationTypeCollection = dao.GetModelSpecificationTypesByProductId(productId, siteId);
            }
            else
            {
                modelSpecificationTypeCollection = dao.GetEnableModelSpecificationTypesByProductId(productId, siteId);
            }
            return modelSpecificationTypeCollection;
        }
        #endregion 
    }
}
