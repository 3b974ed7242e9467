/*
 * Defines product data access for the core. It offers paged and filtered reads by site, category,
 * vendor, compression group and location, batch reads that feed search indexing and sync, and bulk
 * updates of status, location and content-modified flags. Writes that must invalidate cached reads
 * carry ClearCache(false), and NoCache marks reads that must stay uncached. Per the comments
 * below, unmarked reads such as GetModifiedProducts are served from cache, so a new write that
 * such a read depends on needs the marker. Many methods take id lists as a single string.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dto.Sync.ProductSync;
using MelraDex.Core.Data.Entities;
using PublicProductListQueryParameter = MelraDex.Core.Data.Dao.Implementations.PublicProductListQueryParameter;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductDao : IDao<Entities.Product>
	{
		/// <summary>
		/// Saves like the base IDao save, but the caller passes the content-modified flag instead
		/// of leaving it to the save.
		/// </summary>
		[ClearCache(false)]
		void SaveWithContentModifiedStatus(Entities.Product entity, bool contentModified);
		ProductCollection GetProductsByCategoryId(int categoryId);
		Entities.Product GetProductByCategoryId(int categoryId, int productId);
		Entities.Product GetGenericProductByCategoryId(int categoryId);
		/// <summary>
		/// Uses startRowIndex and endRowIndex as a row range, unlike the pageSize/pageIndex and
		/// batchSize/batchNumber methods further down; pass values in the convention of the method
		/// you call.
		/// </summary>
		ProductCollection GetProductsByOptionIdList(int siteId, string optionIds, int startRowIndex, int endRowIndex);
		ProductCollection GetProductsByVendorId(int vendorId);
		ProductCollection GetProductsBySiteId(int siteId);
		ProductCollection GetProductsWithMinimizeVendors(int categoryId, int vendorId);
		int GetProductCountByCategoryId(int categoryId);
		/// <summary>
		/// Takes nine arguments, six of them nullable and several sharing a type, so a swap still
		/// compiles; named arguments guard against that.
		/// </summary>
		ProductCollection GetProductsBySiteIdLikeProductName(int siteId, string value, bool? isEnabled, int? categoryId, int selectLimit, int? status, bool? excludeParent, bool? excludeParentChild, int? vendorId);
		/// <summary>
		/// Reads by siteId and batchSize with no offset, so a loop over it moves on only when saved
		/// products stop counting as modified; that depends on SaveProductAfterIndexingSearchData
		/// clearing the cache.
		/// </summary>
		ProductCollection GetModifiedProducts(int siteId, int batchSize);
		ProductCollection GetModifiedProductSpecifications(int siteId, int batchSize);
		ProductCollection GetProducts(int siteId, int startRowIndex, int endRowIndex);
		[ClearCache(false)]
		void DeleteProductListBySiteId(int siteId);
		/// <summary>
		/// Paged by startIndex and endIndex, with vendorId optional, filterVendorIds given as one
		/// string, and the order set through sortBy, sortOrderBy and sortBySpecificationTypeId.
		/// </summary>
		ProductCollection GetProductsForCategory(int categoryId, int? vendorId, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds, int sortBySpecificationTypeId, string sortOrderBy);

		ProductCollection GetProductListByModifiedProductVendors(int siteId, int batchSize);
		ProductCollection GetProductListByModifiedTags(int siteId, int batchSize);
		/// <summary>
		/// Takes a List&lt;int&gt; of ids, unlike most methods here, which take id lists as a
		/// string.
		/// </summary>
		int GetEnableProductCount(List<int> productIds);
		ProductCollection GetFilteredProducts(int siteId, string search, int numberOfItems);
		/// <summary>
		/// partialLeadEnabled accepts null, and the page is given as a start and end row.
		/// </summary>
		ProductCollection GetRelatedProducts(int categoryId, int manufacturerId, int productId, int startRowIndex, int endRowIndex, bool? partialLeadEnabled, GeoLocation geoLocation);

		ProductCollection GetRelatedProductsForOtherVendors(int categoryId, int vendorId, int startRowIndex, int endRowIndex, int actionId);
		ProductCollection GetProductsForOtherVendors(int categoryId, string productIds, GeoLocation geoLocation);
		ProductCollection GetSimilarProductsRequestedByOtherUsers(int siteId, int userId, int actionId, string leadIds, int numberOfProducts, int categoryId);
		ProductCollection GetProductsByOtherUserRequestedListCategoryId(int siteId, int categoryId, int actionId, string productIds, int numberOfProducts, string leadIds, int userId);
		Entities.Product GetDummyProductForVendor(int vendorId);
		ProductCollection GetProductsByCategoryIdVendorId(int categoryId, int vendorId, int siteId);
		ProductCollection GetAllRelatedProductsForOtherVendors(int categoryId, int productId, int manufacturerId, int startRowIndex, int endRowIndex);
		ProductCollection GetProducts(string productIds, GeoLocation geoLocation);
		ProductCollection GetProductsByCategoryIdWithEnabledAssociation(int categoryId);
		/// <summary>
		/// The three randomized reads are NoCache, so each call draws afresh instead of returning a
		/// cached earlier pick; addedProducts and products are id strings.
		/// </summary>
		[NoCache]
		ProductCollection GetRandomizedProductsForArticleRelatedCategories(int numberOfSlots, int articleId, int siteId, GeoLocation location, string addedProducts);
		[NoCache]
		ProductCollection GetRandomizedAssociatedProductsForArticle(int numberOfSlots, int articleId, int siteId, GeoLocation location, string addedProducts);
		[NoCache]
		ProductCollection GetRandomizedProducts(int siteId, string products, int numberOfProducts, GeoLocation location);
		Entities.Product GetProductLocalized(int productId, GeoLocation geoLocation);
		/// <summary>
		/// Like the other (siteId, batchSize) reads in this interface, it takes no offset or page
		/// index.
		/// </summary>
		ProductCollection GetUnindexedProducts(int siteId, int batchSize);
		ProductCollection GetRecentlyModifiedIndexedProducts(int siteId, int batchSize);
		/// <summary>
		/// Updates completeness for an index range of the site's products; the later overload adds
		/// modifiedSince, and GetModifiedProductCount takes the same siteId and modifiedSince, so
		/// its count can bound that range.
		/// </summary>
		void UpdateProductCompleteness(int siteId, int startIndex, int endIndex);
		ProductCollection GetProductsSearchResults(string productsIds, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds);
		ProductCollection GetProductsByCategoryId(int categoryId, GeoLocation geoLocation);
		/// <summary>
		/// This vendor-wide overload, which takes both the new and old location, carries
		/// ClearCache(false); the per-product UpdateProductLocation further down does not.
		/// </summary>
		[ClearCache(false)]
		void UpdateProductLocation(int vendorId, GeoLocation newLocation, GeoLocation oldLocation, bool updateAll);
		ProductCollection GetProducts(ProductListQueryParameter parameters);
		/// <summary>
		/// Like GetModifiedProducts, this and the GetIndexedProductsWithModified* reads below take
		/// a batch size but no offset.
		/// </summary>
		ProductCollection GetIndexedProductsWithModifiedProduct(int siteId, int batchSize);
		/// <summary>
		/// This is one of three GetProductsByVendorId overloads: by vendor alone, by site and
		/// vendor with sorting, paging and a status int, and by vendor with batchSize and
		/// batchNumber.
		/// </summary>
		ProductCollection GetProductsByVendorId(int siteId, int vendorId, string sortBy, string sortOrder, int pageSize, int pageIndex, int productStatus);
		ProductCollection GetIndexedProductsWithModifiedCategory(int siteId, int batchSize);
		ProductCollection GetIndexedProductsWithModifiedVendors(int siteId, int batchSize);
		ProductCollection GetIndexedProductsWithModifiedCategoryVendors(int siteId, int batchSize);
		ProductCollection GetIndexedProductsWithModifiedSpecification(int siteId, int batchSize);
		ProductCollection GetIndexedProductsWithModifiedSearchOption(int siteId, int batchSize);
		int GetProductCountBySiteId(int siteId);
		ProductCollection GetAllProductsByVendorId(int siteId, int vendorId, string sortBy, string sortOrder, int pageSize, int pageIndex);
		ProductCollection GetProductsEnabledByVendorId(int siteId, int vendorId, string sortBy, string sortOrder, int pageSize, int pageIndex, bool enabled);
		ProductCollection GetEnabledProductsByCategoryId(int categoryId);
		/// <summary>
		/// PublicProductListQueryParameter resolves through the using alias to the type in
		/// Dao.Implementations, as does ProductListQueryParameter.
		/// </summary>
		ProductCollection GetPublicProducts(PublicProductListQueryParameter parameters);
		/// <summary>
		/// Shares categoryId, location, filterVendorIds and productIds with
		/// GetMissingProductCountForCategory, so pass the same values to both when a count must
		/// match its list.
		/// </summary>
		ProductCollection GetMissingProductsForCategory(int categoryId, int? vendorId, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds, int sortBySpecificationTypeId, string productIds, string sortOrderBy);
		ProductCollection GetProductsForSearch(int siteId, string search, int categoryId, int? vendorId, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds, int sortBySpecificationTypeId, string sortOrderBy);
		/// <summary>
		/// This and the next read return List&lt;string&gt; rather than a ProductCollection,
		/// limited by numberOfResults.
		/// </summary>
		List<string> GetProductsByCategoryIdLikeProductName(int categoryId, string name, int numberOfResults);
		List<string> GetProductsByCategoryIdVendorIdsLikeProductName(int categoryId, string vendorIds, string name, int numberOfResults);
		int GetMissingProductCountForCategory(int categoryId, GeoLocation location, string filterVendorIds, string productIds);
		ProductCollection GetProducts(string productIds);
		/// <summary>
		/// GetDisabledProductCount takes the same four arguments, including startIndex and
		/// endIndex, so give both the same values when pairing a count with its page.
		/// </summary>
		ProductCollection GetDisabledProducts(int siteId, int startIndex, int endIndex, DateTime? lastRun);
		int GetDisabledProductCount(int siteId, int startIndex, int endIndex, DateTime? lastRun);
		ProductCollection GetUnindexedProductsWithPaging(int siteId, int startIndex, int endIndex);
		void UpdateProductCompleteness(int siteId, DateTime modifiedSince, int startIndex, int endIndex);
		int GetModifiedProductCount(int siteId, DateTime modifiedSince);
		/// <summary>
		/// Differs from GetProductsCountByVendorId further down, which takes a productId string
		/// before vendorId; both return int.
		/// </summary>
		int GetProductCountByVendorId(int vendorId, ProductStatus productStatus);
		int GetNotAssociatedProductCountByVendorIdArticleId(int vendorId, int articleId);
        ProductCollection GetProductsToIndexInSearchProvider(int siteId, int batchSize);
        /// <summary>
        /// Each UpdateSearchContentModifiedProductsBy* method takes one id and a batchSize and
        /// returns an int, so the work can be called repeatedly in batches.
        /// </summary>
        int UpdateSearchContentModifiedProductsByCategory(int categoryId, int batchSize);
        int UpdateSearchContentModifiedProductsByVendor(int vendorId, int batchSize);
        int UpdateSearchContentModifiedProductsBySearchOption(int searchOptionId, int batchSize);
        int UpdateSearchContentModifiedProductsByChildProduct(int childProductId, int batchSize);
        int UpdateSearchContentModifiedProductsByCategoryVendor(int vendorId, int batchSize);
		int GetLiveProductCountByCategoryId(int categoryId);
		/// <summary>
		/// Returns the parents of one product as a collection, so a product may have more than one
		/// parent.
		/// </summary>
		ProductCollection GetParentProducts(int productId);
		ProductCollection GetProductsByProductCompressionGroupId(int productCompressionGroupId);

		[ClearCache(false)]
		ProductCollection GetChildProductsByProductCompressionGroupIdSearchOptionIds(int parentProductId, int productCompressionGroupId, string searchOptionIds, GeoLocation geoLocation);
		ProductCollection GetChildProductsForCompressionGroup(int parentProductId, int compressionGroupId, GeoLocation location);
		ProductCollection GetChildProductsForCompressionGroupCategory(int parentProductId, int compressionGroupId, int categoryId, GeoLocation location);
		ProductCollection GetProductByVendorIdCategoryIds(int vendorId, string categoryIds, int startRowIndex, int endRowIndex);
		/// <summary>
		/// Returns a Dictionary&lt;int, Product&gt; built from one id string, for lookup by int key
		/// instead of a scan of a collection.
		/// </summary>
		Dictionary<int,Product> GetProductsList(string productIds);

		// A write like the others marked here: without it GetModifiedProducts, cached, keeps returning the
		// indexed products and SearchService.UpdateModifiedProductContentText never ends.
		[ClearCache(false)]
		void SaveProductAfterIndexingSearchData(int productId);

		/// <summary>
		/// The display-status methods come in count and batched-update pairs, here the
		/// NotOverlapped pair and below the plain pair, so a caller can size its loop from the
		/// count.
		/// </summary>
		void UpdateNotOverlappedDisplayStatusProductsBySiteId(int siteId, int batchSize);
		int GetNotOverlappedDisplayStatusProductCountBySiteId(int siteId);

		int GetDisplayStatusProductCountBySiteId(int siteId);
		void UpdateDisplayStatusProductsBySiteId(int siteId, int batchSize);
		/// <summary>
		/// This and the next overload page with batchSize and batchNumber; all three arguments are
		/// int, so keep the order.
		/// </summary>
		ProductCollection GetProductsByVendorId(int vendorId, int batchSize, int batchNumber);
		ProductCollection GetProductsByCategoryId(int categoryId, int batchSize, int batchNumber);
        /// <summary>
        /// Besides a start and end index, it takes an orphanProductId and an orphanProductName as
        /// extra filters.
        /// </summary>
        ProductCollection GetOrphanedProductsBySiteId(int siteId, int startIndex, int endIndex,int orphanProductId,string orphanProductName);
        /// <summary>
        /// siteId accepts null here and returns rating information rather than products.
        /// </summary>
        ProductRatingInformationCollection GetProductContentRatings(int? siteId, int startIndex, int endIndex);
		int GetProductCountByEnabledStatusVendorId(int vendorId, bool enabled);

		/// <summary>
		/// Takes batchSize first and siteId last, the reverse of most methods here, and lastRun
		/// accepts null; GetProductsToDisableByEndDate follows the same order.
		/// </summary>
		ProductCollection GetProductsToEnableByStartDate(int batchSize, DateTime startDate, DateTime? lastRun, int siteId);
		/// <summary>
		/// Applies one status to every product in the id string in a single call.
		/// </summary>
		void UpdateProductEnabledStatusByProductIdList(bool status, string productIdList);

		ProductCollection GetProductsToDisableByEndDate(int batchSize, DateTime endDate, DateTime? lastRun, int siteId);
		Entities.Product GetProductByCatalogNumber(string catalogNumber, int siteId);
		void UpdateProductDisplayIncludeList(int timeInterval);
		/// <summary>
		/// The tuple's two ints match the min and max arguments of GetProductsByProductIdBoundries,
		/// so a caller can walk a site's products in id ranges.
		/// </summary>
		Tuple<int, int> GetProductIdBoundaries(int siteId);
		ProductCollection GetProductsByProductIdBoundries(int siteId, int minProductId, int maxProductId);
		/// <summary>
		/// Unlike the earlier GetAllProductsByVendorId, it has no sort arguments and adds nullable
		/// enabled and rank filters.
		/// </summary>
		ProductCollection GetAllProductsByVendorId(int siteId, int vendorId, int pageSize, int pageIndex, bool? enabled, int? rank);
		ProductCollection GetProductsModifiedSince(DateTime modifiedSince, int startIndex, int endIndex, int siteId);
		/// <summary>
		/// The currency-location record methods come as update, delete and insert; all take
		/// vendorId and currencyId, and only insert also takes siteId.
		/// </summary>
		void UpdateProductCurrencyLocationRecordUpdate(int vendorId, GeoLocation newLocation, int currencyId);
		/// <summary>
		/// currentStatus and newStatus are both Rank, so a swap still compiles; pass the current
		/// status first.
		/// </summary>
		void UpdateFeaturedStatusOfVendorProducts(int vendorId, int siteId, Rank currentStatus, Rank newStatus);

		void UpdateProductCurrencyLocationRecordDelete(int vendorId, int currencyId, int locationId,
		                                               int locationTypeId);

		void UpdateProductCurrencyLocationRecordInsert(int vendorId, int currencyId, int locationId, int locationTypeId, int siteId);
		int GetProductsCountByVendorId(string productId, int vendorId);
		/// <summary>
		/// This and GetUnindexedProductIds return ids only, as List&lt;int&gt;, without loading
		/// products.
		/// </summary>
		List<int> GetProductIdsToIndexInSearchProvider(int siteId);
		List<int> GetUnindexedProductIds(int siteId);
		void UpdateProductLocation(int productId, GeoLocation location);
		/// <summary>
		/// Besides the id list, it returns a product id through lastProductId, which a caller can
		/// pass back as lastProcessedProductId to read the next batch.
		/// </summary>
		List<int> GetArchivingProductIdsList(int lastProcessedProductId, int productLimit, string vendorsWithMasterTargets, out int lastProductId);
		/// <summary>
		/// Removal of archived products and RestoreProductFromMongo both carry ClearCache(false),
		/// so cached reads drop products that leave or return.
		/// </summary>
		[ClearCache(false)]
		void RemoveArchivedProductandRelations(int productId);
		/// <summary>
		/// Reads at most as many ids as limit allows, for the sync process.
		/// </summary>
		List<int> GetUpdatedProductIdsForMongoSync(int limit);
		void UpdateProductContentModified(DateTime? taskLastRunDate);
		void UpdateProductContentModifiedByProductArticle(DateTime? taskLastRunDate);
	    /// <summary>
	    /// Sets one contentModified value for all products in the id string.
	    /// </summary>
	    void UpdateProductContentModifiedStatus(string productIds, bool contentModified);
		/// <summary>
		/// NoCache: the sync reads the product as it is now, and ProductSyncDto is not serializable for the cache.
		/// </summary>
		[NoCache]
		ProductSyncDto GetUpdatedProductHierarchyForSyncService(int productId);

		[ClearCache(false)]
		void RestoreProductFromMongo(Entities.Product product);
		void ResetNonArchivableProducts();
		/// <summary>
		/// Takes four bools in a fixed order (searchContentModified, contentModified, enabled,
		/// archived); any swap still compiles, so named arguments help.
		/// </summary>
		void ChangeProductUpdateStatuses(int productId, bool searchContentModified, bool contentModified, bool enabled, bool archived);
		/// <summary>
		/// Answers per vendor with a bool only, not which products are pending.
		/// </summary>
		bool IsSyncPending(int vendorId);
	}
}
