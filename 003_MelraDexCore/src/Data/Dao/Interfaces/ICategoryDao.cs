/*
 * Declares the category data contract on top of IDao<Category>. It covers tree navigation across
 * trunk, parent, child, leaf and full hierarchies, plus counts, searches, paged listings, indexing
 * batches, product-count upkeep, generated-category product association and sort order changes.
 * Markers from MelraDex.Core.Caching sit on some members: ClearCache(false) on two writes and
 * NoCache on three reads. Many methods share a name and differ only in parameters. Paging comes as
 * page index with page size, start with end index, or batch size with start index, usually as
 * adjacent ints.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    using System.Collections.Generic;


    public interface ICategoryDao : IDao<Category>
    {
        CategoryCollection GetTrunkCategoriesBySiteId(int siteId);

        /// <summary>
        /// The categoryId and noOfCategories pair recurs in the ProductExistence variants and in
        /// GetSelectedChildCategories. The overload further down replaces the count with sortBy and
        /// sortOrder strings.
        /// </summary>
        CategoryCollection GetChildCategoriesByCategoryId(int categoryId, int noOfCategories);

        CategoryCollection GetCategories(
            int siteId,
            CategoryType categoryType);

        CategoryCollection GetChildCategoriesByCategoryIdProductExistence(int categoryId, int noOfCategories);

        CategoryCollection GetChildCategoriesByCategoryIdProductOrVendorExistence(int categoryId, int noOfCategories);

        CategoryCollection GetChildCategoriesByCategoryIdProductExistenceSortedByDisplayName(int categoryId, int noOfCategories);

        CategoryParentCollection GetAllPathsCategoriesByCategoryId(int categoryId);

        CategoryCollection GetCategoriesByProductId(int productId);

        CategoryCollection GetCategoriesBySiteId(int siteId);

        int GetParentCategoryCountByCategoryId(int categoryId);

        int GetChildCategoryCountByCategoryId(int categoryId);

        /// <summary>
        /// Counts against one ProductStatus only.
        /// </summary>
        int GetProductsCountByCategoryId(
            int categoryId,
            ProductStatus productStatus);

        CategoryCollection GetCategoriesBySiteIdCategoryType(int siteId, CategoryType categoryType);

        CategoryCollection GetLeafCategoriesWithoutMatrixBParentBySiteId(int siteId);

        /// <summary>
        /// Same as the method above, but adds several matrix type ids packed into one string.
        /// </summary>
        CategoryCollection GetLeafCategoriesWithoutMatrixBParentBySiteIdMatrixTypeIdList(int siteId, string matrixTypeIdList);

        CategoryCollection GetOrphanedCategoriesBySiteId(int siteId);

        /// <summary>
        /// Takes two ints in the same order as IsAssociatedCategory, so swapped arguments still
        /// compile.
        /// </summary>
        bool IsParentCategory(
            int categoryId,
            int subcategoryId);

        bool IsAssociatedCategory(int categoryId, int subcategoryId);

        bool IsEnabledProductsAvailable(int leafCategoryId);

        CategoryCollection GetTrunkCategoriesBySiteId(
            int siteId,
            string sortBy,
            string sortOrder);

        CategoryCollection GetChildCategoriesByCategoryId(
            int categoryId,
            string sortBy,
            string sortOrder);

        CategoryCollection GetParentCategoriesByChildCategoryId(
            int childCategoryId);

        CategoryCollection GetSelectedChildCategories(int categoryId, int noOfCategories);

        Category GetTrunkCategory(int categoryId);

        CategoryCollection GetLeafCategories(int vendorId);

        int GetEnableAssociatedVendorCount(
            int leafCategoryId);

        CategoryCollection GetCategoriesBySiteIdLikeCategoryName(
            int siteId,
            string value,
            bool? isEnabled);
        /// <summary>
        /// Carries no caching marker, unlike the NoCache reads
        /// GetCategoryListByModifiedCategoryVendors and GetCategoryListByModifiedTags, which also
        /// take siteId and batchSize.
        /// </summary>
        CategoryCollection GetModifiedCategories(int siteId, int batchSize);

        /// <summary>
        /// Shares its name with GetLeafCategories(vendorId); here the first int is a site id,
        /// followed by a row range.
        /// </summary>
        CategoryCollection GetLeafCategories(
            int siteId,
            int startRowIndex,
            int endRowIndex);

        /// <summary>
        /// Marked ClearCache(false), like UpdateProductCountForCategories; other writes here, such
        /// as ReOrderCategory and UpdateModifiedStatusOfCategories, carry no marker.
        /// </summary>
        [ClearCache(false)]
        void DeleteCategories(int siteId);

        [NoCache]
        CategoryCollection GetCategoryListByModifiedCategoryVendors(int siteId, int batchSize);

        [NoCache]
        CategoryCollection GetCategoryListByModifiedTags(int siteId, int batchSize);

        CategoryCollection GetCategoriesByVendorIdProductExistence(int vendorId);

        CategoryCollection GetParentCategoryHierarchyByLeafCategory(int categoryId);

        /// <summary>
        /// Pages by batch size and then start index, not by the start and end row pairs used
        /// elsewhere.
        /// </summary>
        CategoryCollection GetCategories(int siteId, int batchSize, int startIndex);

        [ClearCache(false)]
        void UpdateProductCountForCategories(int categoryId);

        CategoryCollection GetLeafCategoriesWithoutMatrixBParentBySiteIdMatrixTypeIdListSearch(int siteId, string value, string matrixIdList);

        CategoryCollection GetFilteredCategories(int siteId, string search, int numberOfItems);

        /// <summary>
        /// Takes categoryType as one nullable enum, while
        /// GetCategoriesBySiteIdCategoryTypesLikeCategoryName takes several types in one string;
        /// enabled and vendorId are optional in both.
        /// </summary>
        CategoryCollection GetCategoriesBySiteIdCategoryTypeLikeCategoryName(int siteId, string text, CategoryType? categoryType, MatrixType? matrixType, int selectLimit, bool? enabled, int? vendorId);

        /// <summary>
        /// Category type ids come as a List&lt;int&gt; here rather than a packed string, and
        /// isAutoGenerated is the only non-nullable bool.
        /// </summary>
        CategoryCollection GetCategoriesBySearchFilters(int siteId, string searchText, int selectLimit, bool? enabled, int? vendorId, List<int> categoryTypeIds, bool? isSearchCategory, bool isAutoGenerated);

        /// <summary>
        /// Takes pageIndex before pageSize, while GetTrunkCategoryBySiteIdPageList and its two
        /// siblings take pageSize first; both are ints, so a swapped call still compiles.
        /// </summary>
        CategoryCollection GetCategoriesBySiteIdCategoryTypePageIndexPageSize(int siteId, int? categoryTypeId, int pageIndex, int pageSize, MatrixType? matrixType, bool? enabled, int? vendorId);

        CategoryCollection GetCategoriesByCategoryTypes(int siteId, string categoryTypes, int pageIndex, int pageSize, MatrixType? matrixType, bool? enabled, int? vendorId);

        CategoryCollection GetCategoriesBySiteIdCategoryTypesLikeCategoryName(int siteId, string text, string categoryTypes, MatrixType? matrixType, int selectLimit, bool? enabled, int? vendorId);

        int GetEnabledChildCount(int categoryId);

        CategoryCollection GetParentsHierarchy(int categoryId);

        CategoryCollection GetDisabledParentsByCategoryId(int categoryId);

        CategoryCollection GetChildrenHierarchy(int categoryId);

        CategoryCollection GetLeafCategoriesByCategoryId(int categoryId);

        int GetEnabledParentCount(int categoryId);

        CategoryCollection GetEnabledParentsHierarchy(int categoryId);

        CategoryCollection GetParentCategories(int subcategoryId);

        CategoryCollection GetCategoriesByVendorId(int vendorId, int siteId);

        CategoryCollection GetTrunkCategoriesBySiteIdManualCategoryIds(int siteId, string manualCategories);

        CategoryCollection GetCategoriesWithManualCategoryIds(int siteId, CategoryType categoryType, string manualCategories);

        CategoryCollection GetChildCategoriesByCategoryIdProductExistenceSortedByDisplayNameWithManualCategoryIds(int categoryId, int noOfCategories, string manualCategories);

        CategoryCollection GetChildCategoriesByCategoryIdProductOrVendorExistenceWithCategoryIds(int categoryId, int noOfCategories, string manualCategories);

        CategoryCollection GetRecentlyModifiedIndexedCategories(int siteId, int batchSize);

        CategoryCollection GetUnindexedCategories(int siteId, int batchSize);

        /// <summary>
        /// Takes a string of ids, as GetCategoryCollection does, but returns Dictionary&lt;int,
        /// Category&gt; rather than a CategoryCollection.
        /// </summary>
        Dictionary<int, Category> GetCategories(string categoryIds);

        CategoryCollection GetDisabledChildCategories(int categoryId, string leafCategoryIds);

        CategoryCollection GetCategoriesBySiteIdCategoryTypeWithPaging(int siteId, CategoryType categoryType, int startIndex, int endIndex);

        CategoryCollection GetLeafCategoriesWithoutSearchCategories(int siteId, int startRowIndex, int endRowIndex);

        CategoryCollection GetCategoriesWithoutSearchCategories(int siteId, int batchSize, int startIndex);

        Category GetCategoryForCompareProductsInSameCategory(string productIds);

        CategoryCollection GetAllChildCategoriesByCategoryId(int categoryId, int noOfCategories);

        /// <summary>
        /// siteId is nullable here, unlike GetLeafCategories and
        /// GetLeafCategoriesWithoutSearchCategories.
        /// </summary>
        CategoryCollection GetLeafCategoriesWithoutHiddenCategories(int? siteId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// Takes the same single category id as UpdateProductCountForCategories but carries no
        /// ClearCache marker.
        /// </summary>
        void UpdateProductCount(int categoryId);

        int GetCategoryModelCount(int siteId, int categoryId);

        int GetEnableCategoryModelCount(int siteId, int categoryId);

        CategoryCollection GetTrunkCategoryBySiteIdPageList(int siteId, int pageSize, int pageIndex, string sortBy, string sortOrder);

        CategoryCollection GetAllChildCategriesByParentCategoryID(int categoryID, int pageSize, int pageIndex, string sortBy, string sortOrder);

        CategoryCollection GetAllCategoryByParentCategoryIdPageList(int categoryId, int pageSize, int pageIndex, string sortBy, string sortOrder);

        /// <summary>
        /// Overloads GetCategoriesByProductId(int) with a string of product ids; an int argument
        /// always binds to the single-id form, since int does not convert to string.
        /// </summary>
        CategoryCollection GetCategoriesByProductId(string productIds);

        /// <summary>
        /// Maps each key to one Category, whereas GetCategoriesByProductIds maps each key to a
        /// whole CategoryCollection.
        /// </summary>
        Dictionary<int, Category> GetMaxCategoriesByproductIds(string productIds);

        CategoryCollection GetOrphanedCategoriesBySiteIdPagedList(int siteId, int startIndex, int endIndex, int categoryId, string categoryName);

        CategoryCollection GetAllChildCategoriesByCategoryIdPageList(int categoryId, int startIndex, int endIndex);

        /// <summary>
        /// Takes categoryType as a string rather than the CategoryType enum used by other
        /// GetCategories overloads, and packs articleTypeIds into one string.
        /// </summary>
        CategoryCollection GetCategories(int siteId, string categoryType, string articleTypeIds, int startIndex, int endIndex);

        CategoryCollection GetCategoryCollection(string categoryIds);

        /// <summary>
        /// Gets the random child categories by category id.
        /// </summary>
        [NoCache]
        CategoryCollection GetRandomChildCategoriesByCategoryId(int categoryId, int noOfCategories);

        CategoryCollection GetSearchCategories(int siteId);
        CategoryCollection GetGeneratedCategories(int siteId);

        /// <summary>
        /// Takes batchSize and lastProductId along with the two category ids and returns an int.
        /// DeleteProductsForGeneratedCategories takes the same ids and batch size, without
        /// lastProductId.
        /// </summary>
        int AssociateProductsForGeneratedCategories(int categoryId, int associateSearchCategoryId, int batchSize, int lastProductId);

        int DeleteProductsForGeneratedCategories(int categoryId, int associateSearchCategoryId, int batchSize);

        Dictionary<int, CategoryCollection> GetCategoriesByProductIds(string productIds);

        /// <summary>
        /// Receives both the new and the original sort order.
        /// </summary>
        void ReOrderCategory(int categoryId, int sortOrder, int originalSortOrder);

        int GetNextCategorySortOrder(int siteId);

        CategoryCollection GetParentLeafCategoriesByProductId(int productId, int siteId);

        CategoryCollection GetLeafCategoriesWithoutEnabledProducts(int siteId);

        /// <summary>
        /// Takes only a limit and no site id, unlike the other batch readers such as
        /// GetModifiedCategories.
        /// </summary>
        CategoryCollection GetUpdatedCategories(int limit);

        /// <summary>
        /// One contentModified value is passed for the whole categoryIds string.
        /// </summary>
        void UpdateModifiedStatusOfCategories(string categoryIds, bool contentModified);
    }
}
