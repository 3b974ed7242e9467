/*
 * Serves as the product-service layer for product display statuses, vendor currency locations,
 * vendor office setups, search-index flags, content metadata, compression groups and parent/child
 * product links. Most methods create the matching data-access object through DaoFactory on each
 * call and return its result unchanged. A few methods hold logic of their own: they reconcile a
 * stored list with an incoming one by deleting unmatched rows before saving the rest, they repeat
 * batched search-flag updates until a call affects no rows, or they stamp owner and type fields
 * onto an object before saving it. No state is kept in fields here, so every call works through
 * new DAO or service instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Settings;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.SettingCollections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        /// <summary>
        /// Forwards all ten arguments unchanged to the product DAO, so paging, sorting, vendor
        /// filtering and location are all handled there; GetMissingProductCountForCategory is the
        /// matching count.
        /// </summary>
        public ProductCollection GetMissingProductsForCategory
            (int categoryId, int? vendorId, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds, int sortBySpecificationTypeId, string productIds, string sortOrderBy)
        {
            return DaoFactory.CreateDao<IProductDao>().GetMissingProductsForCategory(categoryId, vendorId, startIndex, endIndex, sortBy, location, filterVendorIds, sortBySpecificationTypeId, productIds, sortOrderBy);
        }

        /// <summary>
        /// Static, so it works without an instance and gets its own ContentService from
        /// ServiceFactory; one service instance is reused for every setting in every group of the
        /// dictionary.
        /// </summary>
        public static void SaveProductContentToContentSettings(Dictionary<int, ContentToContentSettingCollection> settings)
        {
            ContentService contentService = ServiceFactory.CreateService<ContentService>();
            foreach
                (KeyValuePair<int, ContentToContentSettingCollection> map in settings)
            {
                foreach (ContentToContentSetting setting in map.Value)
                {
                    // Only a zero or negative ContentToContentId counts as unset and takes the
                    // dictionary key; a positive id is kept even if it differs from the key. Under
                    // key 42, a setting holding 0 is saved with 42 and one holding 7 is saved with
                    // 7.
                    if (setting.ContentToContentId <= 0)
                    {
                        setting.ContentToContentId = map.Key;
                    }
                    contentService.SaveContentToContentSetting(setting);
                }
            }
        }

        public List<string> GetProductsByCategoryIdLikeProductName(int categoryId, string name, int numberOfResults)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsByCategoryIdLikeProductName(categoryId, name, numberOfResults);
        }

        /// <summary>
        /// Same as the method above, with vendorIds added as a single string passed through
        /// unparsed.
        /// </summary>
        public List<string> GetProductsByCategoryIdVendorIdsLikeProductName(int categoryId, string vendorIds, string name, int numberOfResults)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsByCategoryIdVendorIdsLikeProductName(categoryId, vendorIds, name, numberOfResults);
        }

        public VendorCollection GetParentVendorsByCategoryId(int categoryId, GeoLocation location)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetParentVendorsByCategoryId(categoryId, location);
        }

        /// <summary>
        /// Unlike the list call, this one takes no paging or sort arguments, so it counts over the
        /// whole filtered set.
        /// </summary>
        public int GetMissingProductCountForCategory(int categoryId, GeoLocation location, string filterVendorIds, string productIds)
        {
            return DaoFactory.CreateDao<IProductDao>().GetMissingProductCountForCategory(categoryId, location, filterVendorIds, productIds);
        }

        public ProductCollection GetProducts(string productIds)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProducts(productIds);
        }

        public ProductCollection GetDisabledProducts(int siteId, int startIndex, int endIndex, DateTime? lastRun)
        {
            return DaoFactory.CreateDao<IProductDao>().GetDisabledProducts(siteId, startIndex, endIndex, lastRun);
        }

        /// <summary>
        /// Gets the same startIndex, endIndex and lastRun as GetDisabledProducts, so both can be
        /// called with one set of arguments; what the bounds mean for a count is up to the DAO.
        /// </summary>
        public int GetDisabledProductCount(int siteId, int startIndex, int endIndex, DateTime? lastRun)
        {
            return DaoFactory.CreateDao<IProductDao>().GetDisabledProductCount(siteId, startIndex, endIndex, lastRun);
        }
        
        public ProductDisplayStatusCollection GetProductDisplayStatusListByProductId(int productId)
        {
            return DaoFactory.CreateDao<IProductDisplayStatusDao>().GetProductDisplayStatusListByProductId(productId);
        }
        
        public ProductDisplayStatusCollection GetProductDisplayStatusListBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IProductDisplayStatusDao>().GetProductDisplayStatusListBySiteId(siteId);
        }

        public void DeleteProductDisplayStatus(ProductDisplayStatus productDisplayStatus)
        {
            DaoFactory.CreateDao<IProductDisplayStatusDao>().Delete(productDisplayStatus);
        }

        public void DeleteProductDisplayStatusById(int productDisplayStatusId)
        {
            DaoFactory.CreateDao<IProductDisplayStatusDao>().DeleteById(productDisplayStatusId);
        }
        
        public void SaveProductDisplayStatus(ProductDisplayStatus productDisplayStatus)
        {
            DaoFactory.CreateDao<IProductDisplayStatusDao>().Save(productDisplayStatus);
        }

        /// <summary>
        /// Makes the stored display statuses of the product match the given list, matched on Id:
        /// stored rows whose Id is absent from the list are deleted first, then every item in the
        /// list is saved. With stored ids 1, 2 and 3 and a list holding id 2 and a new item, rows 1
        /// and 3 are deleted and both list items are saved. An empty list deletes every stored
        /// status of the product.
        /// </summary>
        public void SaveProductDisplayStatusList(Product product, ProductDisplayStatusCollection productDisplayStatusList)
        {
            // The stored set is read before anything is saved, so items added by the second loop
            // are never candidates for deletion.
            foreach (ProductDisplayStatus productDisplayStatus in GetProductDisplayStatusListByProductId(product.Id))
            {
                if (productDisplayStatusList.FirstOrDefault(a => a.Id == productDisplayStatus.Id) == null)
                {
                    DeleteProductDisplayStatus(productDisplayStatus);
                }
            }

            foreach (var item in productDisplayStatusList)
            {
                // Every item is tied to this product before its save, whether it was loaded from
                // storage or built new, so the caller need not set ProductId.
                item.ProductId = product.Id;
                SaveProductDisplayStatus(item);
            }
        }

        /// <summary>
        /// Forwards the site, the cut-off time and the paging window to the product DAO; this
        /// method returns nothing.
        /// </summary>
        public void UpdateProductCompleteness(int siteId, DateTime modifiedSince, int startIndex, int endIndex)
        {
            DaoFactory.CreateDao<IProductDao>().UpdateProductCompleteness(siteId, modifiedSince, startIndex, endIndex);
        }

        public int GetModifiedProductCount(int siteId, DateTime modifiedSince)
        {
            return DaoFactory.CreateDao<IProductDao>().GetModifiedProductCount(siteId, modifiedSince);
        }

        public int GetProductCountByVendorId(int vendorId, ProductStatus productStatus)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductCountByVendorId(vendorId, productStatus);
        }
        public int GetProductCountByEnabledStatusVendorId(int vendorId, bool enabled)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductCountByEnabledStatusVendorId(vendorId, enabled);
        }		
        public int GetNotAssociatedProductCountByVendorIdArticleId(int vendorId, int articleId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetNotAssociatedProductCountByVendorIdArticleId(vendorId, articleId);
        }

        /// <summary>
        /// The count comes from the category DAO and not the product DAO, filtered by the given
        /// ProductStatus.
        /// </summary>
        public int GetAllProductCountByCategoryId(int categoryId, ProductStatus productStatus)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetProductsCountByCategoryId(categoryId, productStatus);
        }

        /// <summary>
        /// batchSize is nullable and goes to the product-vendor DAO as given.
        /// </summary>
        public void UpdateProductStatusByVendor(int vendorId, bool vendorStatus, int? batchSize)
        {
            DaoFactory.CreateDao<IProductVendorDao>().UpdateProductEnabledStatusByVendor(vendorId, vendorStatus, batchSize);
        }

        public void UpdateVendorProducts(int targetVendorId, int sourceVendorId)
        {
            DaoFactory.CreateDao<IProductVendorDao>().UpdateVendorProducts(targetVendorId, sourceVendorId);
        }

        public ProductVendorCollection GetCommonSellerVendorProductsForTargetVendor(int targetVendorId, int sourceVendorId)
        {
            return DaoFactory.CreateDao<IProductVendorDao>().GetCommonSellerVendorProductsForTargetVendor(targetVendorId, sourceVendorId);
        }

        public ProductVendorCollection GetCommonSellerVendorProductsForSourceVendor(int targetVendorId, int sourceVendorId)
        {
            return  DaoFactory.CreateDao<IProductVendorDao>().GetCommonSellerVendorProductsForSourceVendor(targetVendorId, sourceVendorId);
        }

        public VendorCurrencyLocationCollection GetVendorCurrencyLocationsByVendorId(int vendorId)
        {
            return DaoFactory.CreateDao<IVendorCurrencyLocationDao>().GetVendorCurrencyLocationsByVendorId(vendorId);
        }

        /// <summary>
        /// Reconciles a vendor's currency locations the same way as SaveProductDisplayStatusList,
        /// matched on Id. Removals go through DeleteVendorCurrencyLocation so that each one also
        /// leaves a sync deletion record. Every remaining item gets this vendorId before it is
        /// saved.
        /// </summary>
        public void SaveVendorCurrencyLocations(int vendorId, VendorCurrencyLocationCollection modifiedCurrencyLocations)
        {
            foreach (VendorCurrencyLocation currencyLocation in GetVendorCurrencyLocationsByVendorId(vendorId))
            {
                if (modifiedCurrencyLocations.FirstOrDefault(a => a.Id == currencyLocation.Id) == null)
                {
                    DeleteVendorCurrencyLocation(currencyLocation);
                }
            }

            foreach (VendorCurrencyLocation vendorCurrencyLocation in modifiedCurrencyLocations)
            {
                vendorCurrencyLocation.VendorId = vendorId;
                SaveVendorCurrencyLocation(vendorCurrencyLocation);
            }
        }

        /// <summary>
        /// For each given currency location, builds a GeoLocation from the four country flags of
        /// its region or country and pushes that location and currency onto the vendor's products
        /// through three product-DAO calls. It only updates products for the listed locations;
        /// stored vendor currency locations are not reconciled or deleted here. An empty collection
        /// does nothing.
        /// </summary>
        public void SaveVendorCurrencyLocationToProducts(int vendorId, VendorCurrencyLocationCollection modifiedCurrencyLocations, int siteId)
        {
            foreach (VendorCurrencyLocation modifiedCurrencyLocation in modifiedCurrencyLocations)
            {
                var flags = new GeoLocation();
                // A new LocationService is created on every pass of the loop; nothing is carried
                // between iterations.
                LocationService locationService = ServiceFactory.CreateService<LocationService>();
                
                // Only LocationType.Region is looked up as a region; every other location type
                // value is treated as a country id.
                if (modifiedCurrencyLocation.LocationType == LocationType.Region)
                {
                    Region region = locationService.GetRegionById(modifiedCurrencyLocation.LocationId);
                    // Flag1 to Flag4 are copied one by one into CountryFlag1 to CountryFlag4; no
                    // other member of the GeoLocation is set.
                    flags.CountryFlag1 = region.Flag1;
                    flags.CountryFlag2 = region.Flag2;
                    flags.CountryFlag3 = region.Flag3;
                    flags.CountryFlag4 = region.Flag4;
                }
                else
                {
                    Country country = locationService.GetCountry(modifiedCurrencyLocation.LocationId);
                    flags.CountryFlag1 = country.Flag1;
                    flags.CountryFlag2 = country.Flag2;
                    flags.CountryFlag3 = country.Flag3;
                    flags.CountryFlag4 = country.Flag4;
                }

                IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
                // The three calls run in this fixed order for each location: update using the
                // flags and currency, then delete and insert keyed by currency, location id and
                // location type, which is passed as its integer value. Only the insert receives
                // siteId.
                productDao.UpdateProductCurrencyLocationRecordUpdate(vendorId, flags, modifiedCurrencyLocation.CurrencyId);
                productDao.UpdateProductCurrencyLocationRecordDelete(vendorId, modifiedCurrencyLocation.CurrencyId, modifiedCurrencyLocation.LocationId, (int)modifiedCurrencyLocation.LocationType);
                productDao.UpdateProductCurrencyLocationRecordInsert(vendorId, modifiedCurrencyLocation.CurrencyId, modifiedCurrencyLocation.LocationId, (int)modifiedCurrencyLocation.LocationType, siteId);
            }
        }

        public void UpdateFeaturedStatusOfVendorProducts(int vendorId, int siteId, Rank currentStatus, Rank newStatus)
        {
            DaoFactory.CreateDao<IProductDao>().UpdateFeaturedStatusOfVendorProducts(vendorId, siteId, currentStatus, newStatus);
        }

        /// <summary>
        /// The row is deleted first and a RapidDeletedMasterData entry with the same Id and the
        /// VendorCurrencyLocation sync type is saved after, so if the delete throws, no sync record
        /// is written.
        /// </summary>
        public void DeleteVendorCurrencyLocation(VendorCurrencyLocation currencyLocation)
        {
            DaoFactory.CreateDao<IVendorCurrencyLocationDao>().Delete(currencyLocation);
            DaoFactory.CreateDao<IRapidDeletedMasterDataDao>().Save(new RapidDeletedMasterData(currencyLocation.Id, MasterDataSyncContentType.VendorCurrencyLocation));
        }

        public void SaveVendorCurrencyLocation(VendorCurrencyLocation currencyLocation)
        {
            DaoFactory.CreateDao<IVendorCurrencyLocationDao>().Save(currencyLocation);
        }

        /// <summary>
        /// Records deletions for master-data sync for each vendor currency location on the site,
        /// and then removes them all in one call.
        /// </summary>
        public void DeleteVendorCurrencyLocationBySiteIdList(int siteId)
        {
            // The location ids are read per vendor before the final bulk delete, because that
            // delete removes the very rows the loop lists. Each location gets one sync record,
            // after which a single site-wide call removes them all.
            var vendorCurrencyLocationDao = DaoFactory.CreateDao<IVendorCurrencyLocationDao>();

            var rapidDeletedMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();
            foreach (Vendor vendor in GetVendorsBySiteId(siteId, String.Empty))
            {
                foreach (VendorCurrencyLocation vendorCurrenyLocation in vendorCurrencyLocationDao.GetVendorCurrencyLocationsByVendorId(vendor.Id))
                {
                    // The sync record is built the same way as in DeleteVendorCurrencyLocation, so
                    // single and site-wide deletions leave the same kind of entry.
                    rapidDeletedMasterDataDao.Save(new RapidDeletedMasterData(vendorCurrenyLocation.Id, MasterDataSyncContentType.VendorCurrencyLocation));
                }
            }
            vendorCurrencyLocationDao.DeleteVendorCurrencyLocationBySiteId(siteId);
        }

        /// <summary>
        /// returns the products which need to be indexed in search provider
        /// </summary>
        public ProductCollection GetProductsToIndexInSearchProvider(int siteId, int batchSize)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsToIndexInSearchProvider(siteId, batchSize);
        }

        /// <summary>
        /// set the search_content_modified to 1 of products assigned to the category
        /// </summary>
        public void UpdateSearchContentModifiedProductsByCategory(int categoryId)
        {
            // Runs the batched update repeatedly until a call reports zero or fewer affected rows,
            // so the loop ends only once the DAO stops finding rows to change. If each call flags
            // up to 10000 rows not yet flagged, a category with 25,000 products takes four calls
            // returning 10000, 10000, 5000 and 0.
            int batchSize = 10000;

            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            // The first call sits outside the loop so that its row count decides whether the loop
            // runs at all; a category with no matching products costs exactly one call.
            int affectedRows = productDao.UpdateSearchContentModifiedProductsByCategory(categoryId, batchSize);
            while (affectedRows > 0)
            {
                affectedRows = productDao.UpdateSearchContentModifiedProductsByCategory(categoryId, batchSize);
            }
        }

        /// <summary>
        /// set the search_content_modified to 1 of products assigned to the vendor
        /// </summary>
        public void UpdateSearchContentModifiedProductsByVendor(int vendorId)
        {
            // Works in two passes, each with the same repeat-until-zero loop and batch size: first
            // the products linked straight to the vendor, then those reached through the
            // category-vendor update. The second pass starts only after the first has drained.
            int batchSize = 10000;

            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            int affectedRows = productDao.UpdateSearchContentModifiedProductsByVendor(vendorId, batchSize);
            while (affectedRows > 0)
            {
                affectedRows = productDao.UpdateSearchContentModifiedProductsByVendor(vendorId, batchSize);
            }

            // affectedRows is reused here; the first loop always leaves it at zero or below, so
            // this assignment is what starts the second pass.
            affectedRows = productDao.UpdateSearchContentModifiedProductsByCategoryVendor(vendorId, batchSize);
            while (affectedRows > 0)
            {
                affectedRows = productDao.UpdateSearchContentModifiedProductsByCategoryVendor(vendorId, batchSize);
            }
        }

        /// <summary>
        /// set the search_content_modified to 1 of products having the specified search options against it
        /// </summary>
        public void UpdateSearchContentModifiedProductsBySearchOption(int searchOptionId)
        {
            // Same repeat-until-zero batch loop as the category version, keyed by the search
            // option id.
            int batchSize = 10000;

            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            int affectedRows = productDao.UpdateSearchContentModifiedProductsBySearchOption(searchOptionId, batchSize);
            while (affectedRows > 0)
            {
                affectedRows = productDao.UpdateSearchContentModifiedProductsBySearchOption(searchOptionId, batchSize);
            }
        }

        /// <summary>
        /// Set search_content_modified = 1 the parent products which contain the childProductId against them.
        /// </summary>
        public void UpdateSearchContentModifiedProductsByChildProduct(int childProductId)
        {

            // Same batch loop again, keyed by the child product id; per its summary, the rows
            // flagged are the parent products that hold this child.
            int batchSize = 10000;
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            var affectedRows = productDao.UpdateSearchContentModifiedProductsByChildProduct(childProductId, batchSize);
            while (affectedRows > 0)
            {
                affectedRows = productDao.UpdateSearchContentModifiedProductsByChildProduct(childProductId, batchSize);
            }
        }

        /// <summary>
        /// Returns only product ids for the vendor, limited by the startIndex and endIndex window.
        /// </summary>
        public List<int> GetVendorAssociatedProductIdList(int vendorId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetVendorAssociatedProductIdList(vendorId, startIndex, endIndex);
        }

        public int GetCategoryLiveProductCount(int categoryId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetLiveProductCountByCategoryId(categoryId);
        }

        public VendorCollection GetOfficeSetupVendorsByActionId(int actionId, int siteId)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetOfficeSetupVendorsByActionId(actionId, siteId);
        }

        public VendorOfficeSetupCollection GetVendorOfficeSetupsByVendorIdSiteId(int vendorId, int siteId)
        {
            return DaoFactory.CreateDao<IVendorOfficeSetupDao>().GetVendorOfficeSetupsByVendorIdSiteId(vendorId, siteId);
        }

        public VendorOfficeSetupCollection GetVendorOfficeSetupsByActionIdSiteId(int actionId, int siteId)
        {
            return DaoFactory.CreateDao<IVendorOfficeSetupDao>().GetVendorOfficeSetupsByActionIdSiteId(actionId, siteId);
        }

        public VendorOfficeSetup GetVendorOfficeSetupByVendorIdActionIdSiteId(int vendorId, int actionId, int siteId)
        {
            return DaoFactory.CreateDao<IVendorOfficeSetupDao>().GetVendorOfficeSetupByVendorIdActionIdSiteId(vendorId, actionId, siteId);
        }

        public void DeleteVendorOfficeSetupsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IVendorOfficeSetupDao>().DeleteVendorOfficeSetupsBySiteId(siteId);
        }

        public void DeleteVendorOfficeSetup(VendorOfficeSetup officeSetup)
        {
            DaoFactory.CreateDao<IVendorOfficeSetupDao>().Delete(officeSetup);
        }

        public void SaveVendorOfficeSetup(VendorOfficeSetup officeSetup)
        {
            DaoFactory.CreateDao<IVendorOfficeSetupDao>().Save(officeSetup);
        }

        /// <summary>
        /// Reconciles a vendor's office setups for one site, matched on ActionId rather than Id.
        /// Stored setups whose action is missing from the incoming list are deleted. An incoming
        /// setup whose action is not stored is saved as given. One whose action is already stored
        /// takes the stored Id, so its save writes over the existing row. With stored actions 5 (Id
        /// 11) and 6 (Id 12) and incoming actions 6 and 7, Id 11 is deleted, action 6 is saved with
        /// Id 12 and action 7 is saved as new.
        /// </summary>
        public void SaveVendorOfficeSetupInformation(int siteId, int vendorId, VendorOfficeSetupCollection modifiedOfficeSetups)
        {
            // The stored list is read once and not refreshed after the deletions; the second loop
            // still sees deleted setups, but it only looks up actions present in the incoming
            // list, so a deleted setup never matches.
            VendorOfficeSetupCollection existingOfficeSetups = GetVendorOfficeSetupsByVendorIdSiteId(vendorId, siteId);
            foreach (VendorOfficeSetup officeSetup in existingOfficeSetups)
            {
                if (modifiedOfficeSetups.FirstOrDefault(a => a.ActionId == officeSetup.ActionId) == null)
                {
                    DeleteVendorOfficeSetup(officeSetup);
                }
            }

            foreach (VendorOfficeSetup officeSetup in modifiedOfficeSetups)
            {
                if (existingOfficeSetups.FirstOrDefault(a => a.ActionId == officeSetup.ActionId) == null)
                {
                    SaveVendorOfficeSetup(officeSetup);
                }
                else
                {
                    // Repeats the lookup from the if; when several stored setups share an action,
                    // the Id of the first match is the one reused.
                    VendorOfficeSetup existingOfficeSetup = existingOfficeSetups.FirstOrDefault(a => a.ActionId == officeSetup.ActionId);
                    officeSetup.Id = existingOfficeSetup.Id;
                    SaveVendorOfficeSetup(officeSetup);
                }
            }
        }
        
        #region Manufacturer
        public ProductVendorCollection GetManufacturers(string productIds)
        {
            return DaoFactory.CreateDao<IProductVendorDao>().GetManufacturers(productIds);
        }

        /// <summary>
        /// Takes the vendor ids as one string and returns the DAO's dictionary as is, without any
        /// lookup or merging here.
        /// </summary>
        public Dictionary<int, Vendor> GetVendors(string vendorIds)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetVendors(vendorIds);
        }
        #endregion

        #region ContentMetadata

        /// <summary>
        /// Set content type, Id and site Id before saving ContentMetadata.
        /// </summary>
        public void SaveProductMetadata(ContentMetadata contentMetadata, Product product)
        {
            // A null metadata object is ignored and nothing is saved. Otherwise ContentId,
            // ContentType and SiteId are taken from the product, overwriting any values the caller
            // set, so the product must not be null.
            if (contentMetadata != null)
            {
                var dao = DaoFactory.CreateDao<IContentMetadataDao>();
                contentMetadata.ContentId = product.Id;
                contentMetadata.ContentType = ContentType.Product;
                contentMetadata.SiteId = product.SiteId;
                dao.Save(contentMetadata);
            }
        }
        #endregion

        /// <summary>
        /// Set content type, Id and site Id before saving ContentMetadata.
        /// </summary>
        public void SaveVendorMetadata(ContentMetadata contentMetadata, Vendor vendor)
        {
            // Same as SaveProductMetadata, but the owner fields come from the vendor and the
            // content type is Vendor.
            if (contentMetadata != null)
            {
                var dao = DaoFactory.CreateDao<IContentMetadataDao>();
                contentMetadata.ContentId = vendor.Id;
                contentMetadata.ContentType = ContentType.Vendor;
                contentMetadata.SiteId = vendor.SiteId;
                dao.Save(contentMetadata);
            }
        }

        /// <summary>
        /// Returns the link records between the product and its parents; GetParentProducts below
        /// returns the parent products themselves.
        /// </summary>
        public ProductToProductCollection GetParentProductAssociations(int productId)
        {
            return DaoFactory.CreateDao<IProductToProductDao>().GetParentProductAssociations(productId);
        }

        public ProductCollection GetParentProducts(int productId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetParentProducts(productId);
        }

        public Dictionary<int, ProductCompressionGroupInformationCollection> GetProductCompressionGroups(string productIds, GeoLocation location)
        {
            return DaoFactory.CreateDao<IProductCompressionGroupDao>().GetProductCompressionGroups(productIds, location);
        }

        /// <summary>
        /// Same as the overload above, with the result also limited to one category.
        /// </summary>
        public Dictionary<int, ProductCompressionGroupInformationCollection> GetProductCompressionGroupsForCategory(string productIds, int categoryId, GeoLocation location)
        {
            return DaoFactory.CreateDao<IProductCompressionGroupDao>().GetProductCompressionGroupsForCategory(productIds, categoryId, location);
        }

        /// <summary>
        /// Get Product Compression Groups based on text Search
        /// </summary>
        /// <param name="searchText">searchText</param>
        /// <param name="siteId">siteId</param>
        /// <param name="limit">maximum number of rows to fetch</param>
        /// <returns>Product Compression Group Collection</returns>
        public ProductCompressionGroupCollection GetProductCompressionGroups(string searchText, int siteId, int limit)
        {
            // An overload of the dictionary-returning GetProductCompressionGroups; this one
            // searches by text within a site and returns a plain collection of at most limit rows.
            return DaoFactory.CreateDao<IProductCompressionGroupDao>().GetProductCompressionGroups(searchText, siteId, limit);
        }

        /// <summary>
        /// Get Product Compression Groups by site id
        /// </summary>
        /// <param name="siteId">siteId</param>
        /// <returns>Product Compression Group Collection</returns>
        public ProductCompressionGroupCollection GetProductCompressionGroupsBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IProductCompressionGroupDao>().GetProductCompressionGroupsBySiteId(siteId);
        }


        /// <summary>
        /// Get Product Compression Group from productCompressionGroupId
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>ProductCompressionGroup</returns>
        public ProductCompressionGroup GetProductCompressionGroupById(int id)
        {
            return DaoFactory.CreateDao<IProductCompressionGroupDao>().GetById(id);
        }
        
        /// <summary>
        /// For each child in the collection, saves an enabled link from the parent to that child
        /// and then saves the child product. After the loop the parent is loaded again by id and
        /// saved once. An empty collection saves no links but still saves the parent.
        /// </summary>
        public void SaveProductToProductList(int parentProductId, ProductCollection productCollection)
        {
            foreach (Product product in productCollection)
            {
                var productToProduct = new ProductToProduct();
                productToProduct.ParentProductId = parentProductId;
                productToProduct.ProductId = product.Id;
                // Every link created here starts out enabled; no existing link is looked up or
                // reused first.
                productToProduct.Enabled = true;
                SaveProductToProduct(productToProduct);
                SaveProduct(product);
            }
            // The parent is fetched through GetProduct instead of being passed in, so the final
            // save works on the product as stored once the children are saved.
            Product parentProduct = GetProduct(parentProductId);
            SaveProduct(parentProduct);
        }

        /// <summary>
        /// Overload for a whole collection; the id overload below handles one product, and both
        /// leave the choice of the default group to the DAO.
        /// </summary>
        public void AddDefaultCompressionGroupToProduct(ProductCollection productCollection)
        {
            DaoFactory.CreateDao<IProductCompressionGroupToProductDao>().AssignDefaultCompressionGroupToProduct(productCollection);
        }

        public void AddDefaultCompressionGroupToProduct(int productId)
        {
            DaoFactory.CreateDao<IProductCompressionGroupToProductDao>().AssignDefaultCompressionGroupToProduct(productId);
        }

        /// <summary>
        /// Gets common specifications
        /// </summary>
        /// <param name="productIds">product ids</param>
        /// <param name="productCount">product count</param>
        /// <returns>Specification Collection</returns>
        public SpecificationCollection GetCommonSpecifications(string productIds, int productCount)
        {
            // productIds arrives as one string and productCount as a separate number, with no
            // check in this method that the two agree.
            return DaoFactory.CreateDao<ISpecificationDao>().GetCommonSpecifications(productIds, productCount);
        }

        /// <summary>
        /// Gets the specifications present in child but not in parent
        /// </summary>
        /// <param name="parentProductId">parent product id</param>
        /// <param name="productIds">product ids</param>
        /// <returns>Specification Collection</returns>
        public SpecificationCollection GetSpecificationsNotInParent(int parentProductId, string productIds)
        {
            // Returns specifications that the listed products have and the parent product lacks,
            // as its summary says; the comparison is done by the DAO.
            return DaoFactory.CreateDao<ISpecificationDao>().GetSpecificationsNotInParent(parentProductId, productIds);
        }

        /// <summary>
        /// Gets all products of the given compression group
        /// </summary>
        /// <param name="productCompressionGroupId">product compression group id</param>
        /// <returns>Product Collection</returns>
        public ProductCollection GetProductsByProductCompressionGroupId(int productCompressionGroupId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsByProductCompressionGroupId(productCompressionGroupId);
        }

        /// <summary>
        /// Gets the specification information for the list of products.
        /// </summary>
        public SpecificationInformationCollection GetCommonSpecificationInformation(string productIds, int productCount)
        {
            // Wraps each specification from GetCommonSpecifications with its SpecificationType,
            // looked up by SpecificationTypeId. One lookup is made per specification, so twelve
            // common specifications mean twelve GetSpecificationType calls. The input order is
            // kept, and no common specifications gives an empty collection rather than null.
            SpecificationInformationCollection specificationInformationCollection = new SpecificationInformationCollection();
            SpecificationCollection commonSpecifications = GetCommonSpecifications(productIds, productCount);
            foreach (var specification in commonSpecifications)
            {
                var specificationInformation = new SpecificationInformation();
                specificationInformation.SpecificationType = GetSpecificationType(specification.SpecificationTypeId);
                specificationInformation.Specification = specification;
                specificationInformationCollection.Add(specificationInformation);
            }

            return specificationInformationCollection;
        }
    }
}
