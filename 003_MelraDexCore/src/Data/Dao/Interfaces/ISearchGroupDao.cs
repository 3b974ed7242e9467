using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on SearchGroup types within the data access layer
	/// </summary>
	public interface ISearchGroupDao : IDao<SearchGroup>
	{
		/// <summary>
		/// Has no paging.
		/// </summary>
		SearchGroupCollection GetSearchGroupsBySiteId(int siteId);

		/// <summary>
		/// The search matrix currently has the scenario where the content could be required for two different SearchGroupId's that aren't necessary 
		/// related to each other via a ParentId.  This case arises when we have a content which has its ContentType as Category and the ContentId as its
		/// CategoryId.  In this case we can have two SearchGroup that match these parameters.  One corresponds to the cross matrix SearchGroup for the category
		/// and the other corresponds to ContentType.  In such a case, the search matrix controls must use the groupId that is in the current step as opposed
		/// to the first record that is returned.  This method has an extra parameter, therefore, that is used to specify the Id of the SearchGroup in the 
		/// current step and that this id will always be returned in the result.
		/// </summary>		
		SearchGroupCollection GetSearchGroupsBySiteIdWithPaging(int siteId, int? searchGroupId, string searchText, int startIndex, int endIndex);

		/// <summary>
		/// Returns only the direct children of the given parent group.
		/// </summary>
		SearchGroupCollection GetSearchGroupsByParentSearchGroupId(int parentGroupId);

		/// <summary>
		/// Deletes all the searchGroups that has the parent group id
		/// </summary>
		/// <param name="parentGroupId">The id of the parent search group.</param>
		[ClearCache(false)]
		void DeleteSearchGroupsByParentSearchGroupId(int parentGroupId);

		/// <summary>
		/// Marked ClearCache(false), like the parent-group delete above.
		/// </summary>
		[ClearCache(false)]
		void DeleteSearchGroupsBySiteId(int siteId);

		/// <summary>
		/// Takes a single category id.
		/// </summary>
		SearchGroupCollection GetSearchGroupsByCategoryId(int categoryId);

		/// <summary>
		/// Takes the categories as an int array, not a delimited string.
		/// </summary>
		SearchGroupCollection GetSearchGroupsByCategoryIdList(int[] categoryIdList);

		/// <summary>
		/// Returns the product search groups matched by content type and content id.
		/// </summary>
		SearchGroupCollection GetProductSearchGroupsByContentTypeContentIds(ContentType contentType, int contentId);

		/// <summary>
		/// The ids go in as one comma delimited string.
		/// </summary>
		SearchGroupCollection GetSearchGroupsByIdList(string ids);
        /// <summary>
        /// The limit caps how many updated groups one call returns.
        /// </summary>
        SearchGroupCollection GetUpdatedSearchGroups(int limit);
        /// <summary>
        /// Sets the modified flag on every group in the comma delimited id list at once.
        /// </summary>
        void UpdateModifiedStatusOfSearchGroups(string searchGroupIds, bool modifiedStatus);
	}
}
