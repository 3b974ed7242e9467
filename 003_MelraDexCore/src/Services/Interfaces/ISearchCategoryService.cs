/*
 * Declares the search category contract, with get, save and delete operations for many related
 * records. These cover search groups and options, option-to-option links, category search groups
 * and aspects, and product search options. They also cover redirects, guided browses with their
 * search groups and options, fixed guided browses with permutations, and prebuilt guided browses.
 * Most records have a get by id, a save taking the record and a delete by id, plus bulk deletes
 * keyed by a parent id or a site id. Several methods take id lists packed into one string whose
 * layout caller and implementation must share.
 */
using System.Collections.Generic;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dto;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services.Interfaces
{
    /// <summary>
    /// Bulk deletes come keyed both by a parent id and by site id, and no single method here clears
    /// every record of a site, so each site-level delete has to be called on its own.
    /// </summary>
    public interface ISearchCategoryService
    {
        /// <summary>
        /// Looks up by id, while the GetSearchOption(string, int) overload further down finds an
        /// option by name within one search group.
        /// </summary>
        SearchOption GetSearchOption(int searchOptionId);

        void SaveSearchOption(SearchOption searchOption);

        void DeleteSearchOption(int searchOptionId);

        SearchGroup GetSearchGroup(int searchGroupId);

        void SaveSearchGroup(SearchGroup searchGroup);

        void DeleteSearchGroup(int searchGroupId);

        SearchOptionToSearchOption GetSearchOptionToSearchOption(int searchOptionToSearchOptionId);

        void SaveSearchOptionToSearchOption(SearchOptionToSearchOption searchOptionToSearchOption);

        void DeleteSearchOptionToSearchOption(int searchOptionToSearchOptionId);

        CategorySearchGroup GetCategorySearchGroup(int categorySearchGroupId);

        void SaveCategorySearchGroup(CategorySearchGroup categorySearchGroup);

        void DeleteCategorySearchGroup(int categorySearchGroupId);

        ProductSearchOption GetProductSearchOption(int productSearchOptionId);

        void SaveProductSearchOption(ProductSearchOption productSearchOption);

        /// <summary>
        /// The overload adds a contentModified flag, and the single-argument form leaves that
        /// flag's value to the implementation.
        /// </summary>
        void SaveProductSearchOption(ProductSearchOption productSearchOption, bool contentModified);

        void DeleteProductSearchOption(int productSearchOptionId);
        
        /// <summary>
        /// Clears every category search group of one category in a single call instead of deleting
        /// them one id at a time.
        /// </summary>
        void DeleteCategorySearchGroupsByCategoryId(int categoryId);

        void DeleteCategorySearchGroupsBySiteId(int siteId);

        void DeleteProductSearchOptionsByProductId(int productId);

        void DeleteProductSearchOptionsBySiteId(int siteId);

        SearchGroupCollection GetSearchGroupsBySiteId(int siteId);

        /// <summary>
        /// startIndex and endIndex bound the page, and searchText narrows the options; handling of
        /// an empty or null text is left to the implementation.
        /// </summary>
        SearchOptionCollection GetSearchOptionsBySearchGroupIdWithPaging(int groupId, string searchText, int startIndex, int endIndex);
        
        SearchOptionCollection GetSearchOptionsBySiteIdWithPaging(int siteId, string searchText, int startIndex, int endIndex);

        /// <summary>
        /// searchGroupId is nullable, so the group filter can be dropped while paging by site and
        /// text still applies.
        /// </summary>
        SearchGroupCollection GetSearchGroupsBySiteIdWithPaging(int siteId, int? searchGroupId, string searchText, int startIndex, int endIndex);

        /// <summary>
        /// Returns the child groups under one parent group, and
        /// DeleteSearchGroupsByParentSearchGroupId removes the same set.
        /// </summary>
        SearchGroupCollection GetSearchGroupsByParentSearchGroupId(int parentGroupId);

        CategorySearchGroupCollection GetCategorySearchGroupsByCategoryId(int categoryId);

        void DeleteSearchGroupsByParentSearchGroupId(int parentGroupId);

        void DeleteSearchGroupsBySiteId(int siteId);

        SearchOptionCollection GetSearchOptionsBySearchGroupId(int groupId);

        SearchOptionCollection GetSearchOptionsByParentOptionId(int parentOptionId);

        void DeleteSearchOptionsBySearchGroupId(int groupId);

        void DeleteSearchOptionsBySiteId(int siteId);

        /// <summary>
        /// Removes a link named by both its parent and child option ids, so a caller without the
        /// link's own id can still delete it.
        /// </summary>
        void DeleteSearchOptionToSearchOptionByParentAndChildOptionId(int parentOptionId, int childOptionId);

        void DeleteSearchOptionToSearchOptionsBySiteId(int siteId);

        void DeleteSearchOptionToSearchOptionByChildOptionId(int childOptionId);

        /// <summary>
        /// Returns every link whose child is the given option, which lets a caller inspect the
        /// links before DeleteSearchOptionToSearchOptionByChildOptionId removes them.
        /// </summary>
        SearchOptionToSearchOptionCollection GetSearchOptionToSearchOptionsByChildOptionId(int childOptionId);

        CategorySearchAspect GetCategorySearchAspect(int categorySearchAspectId);

        void SaveCategorySearchAspect(CategorySearchAspect categorySearchAspect);

        void DeleteCategorySearchAspect(int categorySearchAspectId);

        CategorySearchAspectContent GetCategorySearchAspectContent(int categorySearchAspectContentId);

        void SaveCategorySearchAspectContent(CategorySearchAspectContent categorySearchAspectContent);

        void DeleteCategorySearchAspectContent(int categorySearchAspectContentId);

        CategorySearchAspectCollection GetSearchAspectsByCategoryId(int categoryId);

        void DeleteSearchAspectsByCategoryId(int categoryId);

        void DeleteSearchAspectsBySiteId(int siteId);

        CategorySearchAspectContentCollection GetSearchAspectContentsBySearchAspectId(int searchAspectId);

        void DeleteSearchAspectContentsBySearchAspectId(int searchAspectId);

        void DeleteSearchAspectContentsBySiteId(int siteId);

        /// <summary>
        /// Returns one combined collection per category, so callers need not fetch aspects and
        /// their contents separately.
        /// </summary>
        CategorySearchAspectInformationCollection GetSearchAspectInformation(int categoryId);

        bool IsBrowsableCategory(int categoryId);

        /// <summary>
        /// Combines a category, a result count, an index selection string, a guided browse search
        /// group and a selected option id, and considerShowInMatrixSetting decides whether the
        /// show-in-matrix setting is taken into account.
        /// </summary>
        BrowseSearchOptionInformationCollection GetBrowseSearchInformation(int categoryId, int numberOfResults, string mainIndexSelection, GuidedBrowseSearchGroup guidedBrowseSearchGroup, int selectedSearchOptionId, bool considerShowInMatrixSetting);

        /// <summary>
        /// Takes the same inputs as GetBrowseSearchInformation plus segmentPageIndex, so options
        /// come back one segment at a time.
        /// </summary>
        SearchOptionCollection GetSearchOptionsSegment(int categoryId, int numberOfResults, string mainIndexSelection, int segmentPageIndex, GuidedBrowseSearchGroup guidedBrowseSearchGroup, int selectedSearchOptionId, bool considerShowInMatrixSetting);

        /// <summary>
        /// parentOptionIdList packs several parent ids into one string; the result holds the child
        /// options shared within the given search group.
        /// </summary>
        SearchOptionCollection GetCommonChildOptionsByParentOptionIdSearchGroupIdList(string parentOptionIdList, int searchGroupId);

        /// <summary>
        /// Same as the method above, but scoped by a category search group id instead of a search
        /// group id.
        /// </summary>
        SearchOptionCollection GetCommonChildOptionsByParentOptionIdCategorySearchGroupIdList(string parentOptionIdList, int categorySearchGroupId);

        /// <summary>
        /// Gets the product search options associated to a particular category search group.
        /// </summary>
        /// <param name="searchGroupId"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        ProductSearchOptionCollection GetProductSearchOptionsByCategorySearchGroupId(int searchGroupId, int categoryId);

        SearchGroupCollection GetSearchGroupsByCategoryId(int categoryId);

        /// <summary>
        /// Takes a naming rule and the options it is applied to and returns the composed name; the
        /// rule's syntax is defined by the implementation.
        /// </summary>
        string BuildCategoryName(string namingRule, SearchOptionCollection searchOptions);

        /// <summary>
        /// Gets search category title based on category id, search text, search options and search aspects.
        /// </summary>
        /// <param name="categoryId"></param>
        /// <param name="searchText"></param>
        /// <param name="searchOptionIds"></param>
        /// <param name="searchAspectId"></param>
        /// <param name="filteredVendorIds"></param>
        /// <param name="appendVendorNames"></param>
        /// <returns></returns>
        string GetSearchCategoryTitle(int categoryId, string searchText, string searchOptionIds, int searchAspectId, string filteredVendorIds, bool appendVendorNames);

        /// <summary>
        /// searchOptionIds is one string of ids, read the same way as the other packed id lists in
        /// this interface.
        /// </summary>
        SearchOptionCollection GetSearchOptions(string searchOptionIds);

        SearchOptionCollection GetSearchOptionsWithAssociatedProducts(int categoryId, int groupId);

        /// <summary>
        /// Both primaryOptions and secondaryOptions are packed strings, and the secondary set is
        /// narrowed by the primary one within the category.
        /// </summary>
        SearchOptionCollection GetSecondarySearchOptionsFilteredByPrimaryOptions(int categoryId, string primaryOptions, string secondaryOptions, bool considerShowInMatrixSetting);

        void SaveSearchOptionRedirect(SearchOptionRedirect redirect);

        void DeleteSearchOptionRedirect(int redirectId);

        SearchOptionRedirect GetSearchOptionRedirect(int redirectId);

        /// <summary>
        /// Finds a redirect by its source option instead of its own id, giving one redirect per
        /// source as the single return value.
        /// </summary>
        SearchOptionRedirect GetSearchOptionRedirectBySource(int sourceOptionId);

        void DeleteSearchOptionRedirectsBySiteId(int siteId);

        void SaveGuidedBrowse(GuidedBrowse guidedBrowse);

        void DeleteGuidedBrowse(int guidedBrowseId);

        GuidedBrowse GetGuidedBrowse(int guidedBrowseId);

        void SaveGuidedBrowseSearchGroup(GuidedBrowseSearchGroup guidedBrowseSearchGroup);

        void DeleteGuidedBrowseSearchGroup(int guidedBrowseSearchGroupId);

        GuidedBrowseSearchGroup GetGuidedBrowseSearchGroup(int guidedBrowseSearchGroupId);

        GuidedBrowseCollection GetGuidedBrowsesByCategoryId(int categoryId);

        void DeleteGuidedBrowsesByCategoryId(int categoryId);

        void DeleteGuidedBrowsesBySiteId(int siteId);

        /// <summary>
        /// The guided browse id is passed together with a GuidedBrowseType, so the id alone does
        /// not pick out the groups.
        /// </summary>
        GuidedBrowseSearchGroupCollection GetGuidedBrowseSearchGroupsByGuidedBrowseId(int guidedBrowseId, GuidedBrowseType guidedBrowseType);

        /// <summary>
        /// Deletes with the same id and type pair as the getter above, so both must match for rows
        /// to be removed.
        /// </summary>
        void DeleteGuidedBrowseSearchGroupsByGuidedBrowseId(int guidedBrowseId, GuidedBrowseType guidedBrowseType);

        void DeleteGuidedBrowseSearchGroupsBySiteId(int siteId);

        void SaveGuidedBrowseSearchGroupSearchOption(GuidedBrowseSearchGroupSearchOption guidedBrowseSearchGroupSearchOption);

        void DeleteGuidedBrowseSearchGroupSearchOption(int guidedBrowseSearchGroupSearchOptionId);

        GuidedBrowseSearchGroupSearchOption GetGuidedBrowseSearchGroupSearchOption(int guidedBrowseSearchGroupSearchOptionId);

        GuidedBrowseSearchGroupSearchOptionCollection GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId);

        void DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId);

        void DeleteGuidedBrowseSearchGroupSearchOptionsBySiteId(int siteId);

        /// <summary>
        /// Returns the combined guided browse information for one category in a single collection.
        /// </summary>
        GuidedBrowseInformationCollection GetGuidedBrowseInformation(int categoryId);

        SearchOptionCollection GetGuidedBrowseOptions(GuidedBrowseSearchGroup guidedBrowseSearchGroup);

        SearchOptionCollection GetGuidedBrowseSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId);

        void SaveCategorySearchGroupSearchOption(CategorySearchGroupSearchOption categorySearchGroupSearchOption);

        void DeleteCategorySearchGroupSearchOption(int categorySearchGroupSearchOptionId);

        CategorySearchGroupSearchOption GetCategorySearchGroupSearchOption(int categorySearchGroupSearchOptionId);

        CategorySearchGroupSearchOptionCollection GetCategorySearchGroupSearchOptionsByCategorySearchGroupId(int categorySearchGroupId);

        /// <summary>
        /// Returns the search options themselves, while
        /// GetCategorySearchGroupSearchOptionsByCategorySearchGroupId returns the link records.
        /// </summary>
        SearchOptionCollection GetSearchOptionsByCategorySearchGroupId(int categorySearchGroupId);

        void DeleteCategorySearchGroupSearchOptionsByCategorySearchGroupId(int categorySearchGroupId);

        void DeleteCategorySearchGroupSearchOptionsBySiteId(int siteId);

        void DeleteFixedGuidedBrowsesByCategoryId(int categoryId);

        FixedGuidedBrowseCollection GetFixedGuidedBrowsesByCategoryId(int categoryId);

        void SaveFixedGuidedBrowse(FixedGuidedBrowse fixedGuidedBrowse);

        void DeleteFixedGuidedBrowse(int fixedGuidedBrowseId);

        void DeleteFixedGuidedBrowsesBySiteId(int siteId);

        FixedGuidedBrowseInformationCollection GetFixedGuidedBrowseInformationCollection(int categoryId);

        Core.Data.CompositeEntities.FixedGuidedBrowseInformation GetFixedGuidedBrowseInformation(int fixedGuidedBrowseId);

        /// <summary>
        /// segmentSize sets how many options make up one segment, and the result holds the options
        /// at segment boundaries for the group.
        /// </summary>
        SearchOptionCollection GetFixedGuidedBrowseSegmentBoundarySearchOptions(int searchGroupId, int segmentSize);

        /// <summary>
        /// pageIndex selects which segment of segmentSize options is returned for the guided browse
        /// search group.
        /// </summary>
        SearchOptionCollection GetFixedGuidedBrowseSegmentSearchOptions(int guidedBrowseSearchGroupId, int segmentSize, int pageIndex);

        /// <summary>
        /// Returns the index entries as strings rather than option records.
        /// </summary>
        List<string> GetFixedGuidedBrowseAlphabeticalSearchOptionsIndex(int guidedBrowseSearchGroupId);

        FixedGuidedBrowse GetFixedGuidedBrowse(int fixedGuidedBrowseId);

        void DeleteFixedGuidedBrowsePermutationsByFixedGuidedBrowseId(int fixedGuidedBrowseId);

        FixedGuidedBrowsePermutationCollection GetFixedGuidedBrowsePermutationsByfixedGuidedBrowseId(int fixedGuidedBrowseId);

        void DeleteFixedGuidedBrowsePermutationsBySiteId(int siteId);

        void SaveFixedGuidedBrowsePermutation(FixedGuidedBrowsePermutation fixedGuidedBrowsePermutation);

        /// <summary>
        /// Takes its filters as one GuidedBrowseQueryParameter, the same type used by
        /// GetFilteredSearchOptions and GetProductCount.
        /// </summary>
        PrebuildGuidedBrowseCollection GetBoundarySearchOptions(GuidedBrowseQueryParameter parameters);

        void SavePrebuiltGuidedBrowse(PrebuiltGuidedBrowse prebuiltGuidedBrowse);

        /// <summary>
        /// Prebuilt entries are removed by the pair of guided browse type and id, matching how the
        /// guided browse groups are keyed.
        /// </summary>
        void DeletePrebuiltGuidedBrowse(GuidedBrowseType guidedBrowseType, int guidedBrowseId);

        /// <summary>
        /// Returns the filtered options as a single string rather than a collection.
        /// </summary>
        string GetFilteredSearchOptions(GuidedBrowseQueryParameter parameters);
        
        /// <summary>
        /// Moves prebuilt guided browse entries from tempGuidedBrowseId to realGuidedBrowseId, so
        /// the real id must already exist when this is called.
        /// </summary>
        void UpdatePrebuiltGuidedBrowseGuidedBrowseId(int tempGuidedBrowseId, int realGuidedBrowseId);

        /// <summary>
        /// Takes the list of search group information and returns each permutation as one string.
        /// </summary>
        List<string> GetFixedGuidedBrowsePermutations(System.Collections.Generic.List<Core.Data.CompositeEntities.GuidedBrowseSearchGroupInformation> searchGroupInformationList);
        /// <summary>
        /// Takes two levels of strings and returns strings, so combinations can be built one level
        /// at a time.
        /// </summary>
        List<string> GetPermutations(List<string> level1, List<string> level2);

        /// <summary>
        /// This function can output the search option ids associated to the given search group information. 
        /// The validity of the search option search group combination is guranteed. The returned list will be zero length if none is found.
        /// </summary>
        /// <param name="searchGroupInformation"></param>
        /// <param name="isAlphabetical"></param>
        /// <returns></returns>
        IEnumerable<int> GetSearchOptionIds(MelraDex.Core.Data.CompositeEntities.GuidedBrowseSearchGroupInformation searchGroupInformation, bool isAlphabetical);

        /// <summary>
        /// Counts products for the same query parameter type used by the browse queries, returning
        /// the count only.
        /// </summary>
        int GetProductCount(GuidedBrowseQueryParameter parameters);

        /// <summary>
        /// fixedGuidedBrowseIds packs several ids into one string.
        /// </summary>
        FixedGuidedBrowseCollection GetFixedGuidedBrowseCollection(string fixedGuidedBrowseIds);

        CategoryCollection GetSearchCategories(int siteId);

        /// <summary>
        /// limit caps how many modified options are returned; their ids then go, as one string, to
        /// UpdateModifiedStatusOfSearchOptions to set the flag.
        /// </summary>
        SearchOptionCollection GetUpdatedSearchOptions(int limit);
        void UpdateModifiedStatusOfSearchOptions(string searchOptIds , bool modifiedStatus);

        /// <summary>
        /// There is no method to get the product search option without searchgroup id. This method is mainly used in Data tool.
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="searchOptionId"></param>
        /// <returns></returns>
        ProductSearchOption GetProductSearchOptionByProductIdAndSearchOptionId(int productId, int searchOptionId);

        /// <summary>
        /// Mirrors GetUpdatedSearchOptions for groups, and UpdateModifiedStatusOfSearchGroups is
        /// its matching status update.
        /// </summary>
        SearchGroupCollection GetUpdatedSearchGroups(int limit);

        void UpdateModifiedStatusOfSearchGroups(string searchGroupIds, bool modifiedStatus);

        SearchOption GetSearchOption(string searchOptionName, int searchGroupId);

        /// <summary>
        /// Returns a single int across all search options, not per group or site.
        /// </summary>
        int GetMaxSortOrderOfSearchOptions();
    }
}
