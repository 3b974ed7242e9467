using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using System.Collections.Generic;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Dto;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on SearchOption types within the data access layer
	/// </summary>
	public interface ISearchOptionDao : IDao<SearchOption>
	{
		/// <summary>
		/// Has no paging and no text filter.
		/// </summary>
		SearchOptionCollection GetSearchOptionsBySearchGroupId(int groupId);

		/// <summary>
		/// The id is a guided browse search group id, not a plain search group id.
		/// </summary>
		SearchOptionCollection GetGuidedBrowseSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId);

		/// <summary>
		/// Both the category and the group are required.
		/// </summary>
		SearchOptionCollection GetSearchOptionsWithAssociatedProducts(int categoryId, int groupId);

		/// <summary>
		/// Filtered by search text and paged by start and end index.
		/// </summary>
		SearchOptionCollection GetSearchOptionsBySearchGroupIdWithPaging(int groupId, string searchText, int startIndex, int endIndex);

		/// <summary>
		/// Same text filter and paging as the group-scoped read, but across a whole site.
		/// </summary>
		SearchOptionCollection GetSearchOptionsBySiteIdWithPaging(int siteId, string searchText, int startIndex, int endIndex);

		/// <summary>
		/// Gets the SearchOptions that have the specified parent option.
		/// </summary>
		/// <param name="parentOptionId">Specifies the id of the parent SearchOption.</param>
		/// <returns>SearchOptionCollection</returns>
		SearchOptionCollection GetSearchOptionsByParentOptionId(int parentOptionId);

		/// <summary>
		/// Marked ClearCache(false), like the other deletes here.
		/// </summary>
		[ClearCache(false)]
		void DeleteSearchOptionsBySearchGroupId(int groupId);

		/// <summary>
		/// Site-wide delete, also marked ClearCache(false).
		/// </summary>
		[ClearCache(false)]
		void DeleteSearchOptionsBySiteId(int siteId);

		/// <summary>
		/// numberOfResults limits the result. mainIndexSelection is a string and the selected
		/// option is a single int.
		/// </summary>
		SearchOptionCollection GetBoundarySearchOptions(int categoryId, int searchGroupId, int numberOfResults, string mainIndexSelection, int selectedSearchOptionId, bool considerShowInMatrixSetting);

		/// <summary>
		/// Guided browse version of GetBoundarySearchOptions, with the same arguments.
		/// </summary>
		SearchOptionCollection GetGuidedBrowseBoundarySearchOptions(int categoryId, int guidedBrowseSearchGroupId, int numberOfResults, string mainIndexSelection, int selectedSearchOptionId, bool considerShowInMatrixSetting);

		/// <summary>
		/// Pages with start and end index as well as numberOfResults.
		/// </summary>
		SearchOptionCollection GetSearchOptionsSegment(int categoryId, int searchGroupId, int numberOfResults, string mainIndexSelection, int startIndex, int endIndex, int selectedSearchOptionId, bool considerShowInMatrixSetting);

		/// <summary>
		/// This method will get all the options that are associated with all the parent options specified in the input string and which are part of the specified search group. This can be used 
		/// to filter the nodes of the MVC.
		/// </summary>
		/// <param name="parentOptionIdList">the list of the parent options comma separated. If needed then this can be optimized to pass the list in table.</param>
		/// <param name="searchGroupId">Filter the child options based on the search group Id which identifies its search group</param>
		/// <returns>SearchOptionCollection</returns>
		SearchOptionCollection GetCommonChildOptionsByParentOptionIdSearchGroupIdList(string parentOptionIdList, int searchGroupId);

		/// <summary>
		/// Like the search-group variant, but filters the children by category search group.
		/// </summary>
		SearchOptionCollection GetCommonChildOptionsByParentOptionIdCategorySearchGroupIdList(string parentOptionIdList, int categorySearchGroupId);

		/// <summary>
		/// The product ids go in as one comma delimited string, and the options come back grouped
		/// per int key.
		/// </summary>
		Dictionary<int, SearchOptionCollection> GetSearchOptionsByProductIds(string productIds);

		/// <summary>
		/// Same shape as GetSearchOptionsByProductIds, restricted by the name to search-enabled
		/// options.
		/// </summary>
		Dictionary<int, SearchOptionCollection> GetSearchEnabledOptionsByProductIds(string productIds);

        /// <summary>
        /// The article ids go in as one comma delimited string, and the options come back grouped
        /// per int key.
        /// </summary>
        Dictionary<int, SearchOptionCollection> GetSearchEnabledOptionsOfArticles(string articleIds);
        
		/// <summary>
		/// The primary and secondary options are each given as a string.
		/// </summary>
		SearchOptionCollection GetSecondarySearchOptionsFilteredByPrimaryOptions(int categoryId, string primaryOptions, string secondaryOptions, bool considerShowInMatrixSetting);

		/// <summary>
		/// Returns searchoptions only from provided GuidedBrowseSearchGroup for the selected filter
		/// </summary>
		/// <param name="categoryId"></param>
		/// <param name="guidedBrowseSearchGroupId"></param>
		/// <param name="numberOfResults"></param>
		/// <param name="mainIndexSelection"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <param name="selectedSearchOptionId"></param>
		/// <returns></returns>
		SearchOptionCollection GetGuidedBrowseSearchOptionsSegment(int categoryId, int guidedBrowseSearchGroupId, int numberOfResults, string mainIndexSelection, int startIndex, int endIndex, int selectedSearchOptionId, bool considerShowInMatrixSetting);

		/// <summary>
		/// Filters by category search group id.
		/// </summary>
		SearchOptionCollection GetSearchOptionsByCategorySearchGroupId(int categorySearchGroupId);

		/// <summary>
		/// The vendor ids go in as one string.
		/// </summary>
		SearchOptionCollection GetSearchOptionsByCategorySearchGroupIdVendorIds(int categorySearchGroupId, string vendorIds);

		/// <summary>
		/// The same vendor filter, applied to a plain search group.
		/// </summary>
		SearchOptionCollection GetSearchOptionsBySearchGroupIdVendorIds(int groupId, string vendorIds);

		/// <summary>
		/// Returns the boundaries for segments of segmentSize.
		/// </summary>
		SearchOptionCollection GetFixedGuidedBrowseSegmentBoundarySearchOptions(int guidedBrowseSearchGroupId, int segmentSize);

		/// <summary>
		/// Returns one segment page, chosen by pageIndex.
		/// </summary>
		SearchOptionCollection GetFixedGuidedBrowseSegmentSearchOptions(int guidedBrowseSearchGroupId, int segmentSize, int pageIndex);

		/// <summary>
		/// Returns the alphabetical index as strings.
		/// </summary>
		List<string> GetFixedGuidedBrowseAlphabeticalSearchOptionsIndex(int guidedBrowseSearchGroupId);

		/// <summary>
		/// Takes the selected options as a string, unlike the single-int overload.
		/// </summary>
		SearchOptionCollection GetAllFixedGuidedBrowseBoundarySearchOptions(int categoryId, int searchGroupId, int numberOfResults, string mainIndexSelection, string selectedSearchOptionIds, bool considerShowInMatrixSetting);

		/// <summary>
		/// Guided browse counterpart of the call above.
		/// </summary>
		SearchOptionCollection GetFixedGuidedBrowseBoundarySearchOptions(int categoryId, int guidedBrowseSearchGroupId, int numberOfResults, string mainIndexSelection, string selectedSearchOptionIds, bool considerShowInMatrixSetting);

		/// <summary>
		/// The primary options are given in searchOptionIds.
		/// </summary>
		SearchOptionCollection GetSearchOptionsSegmentWithPrimaryOptions(int categoryId, int searchGroupId, int numberOfResults, string mainIndexSelection, int startIndex, int endIndex, string searchOptionIds);

		/// <summary>
		/// The same segment read, without the primary option filter.
		/// </summary>
		SearchOptionCollection GetSearchOptionsSegmentWithoutPrimaryOptions(int categoryId, int searchGroupId, int numberOfResults, string mainIndexSelection, int startIndex, int endIndex);

		/// <summary>
		/// An overload that takes the option ids as a string instead of a single selected id.
		/// </summary>
		SearchOptionCollection GetGuidedBrowseSearchOptionsSegment(int categoryId, int guidedBrowseSearchGroupId, int numberOfResults, string mainIndexSelection, int startIndex, int endIndex, string searchOptionIds, bool considerShowInMatrixSetting);

		/// <summary>
		/// The selected options are given as a string.
		/// </summary>
		SearchOptionCollection GetFixedGuidedBrowseAllSegmentSearchGroupSearchOptions(int categoryId, int searchGroupId, string selectedOptions);

		/// <summary>
		/// Guided browse counterpart of the call above.
		/// </summary>
		SearchOptionCollection GetFixedGuidedBrowseAllSegmentGuidedBrowseSearchGroupSearchOptions(int categoryId, int guidedBrowseSearchGroupId, string selectedOptions);

		/// <summary>
		/// The parameter-object overload returns PrebuildGuidedBrowseCollection, not
		/// SearchOptionCollection.
		/// </summary>
		PrebuildGuidedBrowseCollection GetBoundarySearchOptions(GuidedBrowseQueryParameter parameters);

		/// <summary>
		/// Returns a string built from the same parameter object.
		/// </summary>
		string GetFilteredSearchOptions(GuidedBrowseQueryParameter parameters);

		/// <summary>
		/// Counts products for the same parameter object.
		/// </summary>
		int GetProductCount(GuidedBrowseQueryParameter parameters);

		/// <summary>
		/// Adds an option id to the name filter.
		/// </summary>
		SearchOptionCollection GetSearchOptionsBySearchGroupIdSearchOptionNameOptionIdWithPaging(int groupId, string searchText, int searchOptionId, int startIndex, int endIndex);

		/// <summary>
		/// Both the product list and the group list go in as strings, and the result is grouped per
		/// int key.
		/// </summary>
		Dictionary<int, SearchOptionCollection> GetProductSearchOptionsByProductIdListSearchGroupIdList(string productIdList, string searchGroupIdList);
		
		/// <summary>
		/// The option ids go in as one string.
		/// </summary>
		SearchOptionCollection GetSearchOptions(string searchOptionIds);

		/// <summary>
		/// Same input as GetSearchOptions, restricted by the name to enabled options.
		/// </summary>
		SearchOptionCollection GetEnabledSearchOptions(string searchOptionIds);

		/// <summary>
		/// Takes a single category id.
		/// </summary>
		SearchOptionCollection GetSearchOptionsByCategoryId(int categoryId);
		/// <summary>
		/// The limit caps how many updated options one call returns.
		/// </summary>
		SearchOptionCollection GetUpdatedSearchOptions(int limit);
		/// <summary>
		/// Sets the modified flag on every option in the comma delimited id list at once.
		/// </summary>
		void UpdateModifiedStatusOfSearchOptions(string searchOptIds, bool contentModified);

		/// <summary>
		/// The name is matched within the given group.
		/// </summary>
		SearchOption GetSearchOptionBySearchOptionNameAndGroupId(string searchOptionName, int searchGroupId);

		/// <summary>
		/// Returns the highest sort order across the stored options.
		/// </summary>
		int GetMaxSortOrderOfSearchOptions();


		
	}
}
