using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using System;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on Region types within the data access layer
	/// </summary>
	public interface IRegionDao : IDao<Region>
	{
		/// <summary>
		/// Gets the RegionCollection by SiteId.
		/// </summary>
		/// <param name="siteId">SiteId of the region to get.</param>
		/// <returns>RegionCollection</returns>
		RegionCollection GetRegionCollectionBySiteId(int siteId);

		/// <summary>
		/// This method is used to GetRegion with sort options. 
		/// </summary>
		/// <param name="siteId">The unique id of the site need regions for.</param>
		/// <param name="pageSize">The 2 digit size for the number of results to be returned.</param>
		/// <param name="pageIndex">The 2 digit page number to be returned.</param>
		/// <param name="sortBy">The column to be sorted on.  e.g. RegionId, Title</param>
		/// <param name="sortOrder">The direction to be sorted on. e.g. ASC, DESC</param>
		/// <returns>RegionCollection</returns>
		RegionCollection GetRegionsList(int siteId, int pageSize, int pageIndex, string sortBy, string sortOrder);

		/// <summary>
		/// Deletes Regions filtered by SiteId.
		/// </summary>
		/// <param name="siteId">The unique id of the site need regions for.</param>
		void DeleteRegionsBySiteId(int siteId);

		/// <summary>
		/// Returns the RegionCollection filtered by SiteId with sorting options and paging
		/// </summary>
		/// <param name="siteId">The unique id of the site need regions for.</param>
		/// <param name="pageSize">The 2 digit size for the number of results to be returned.</param>
		/// <param name="pageIndex">The 2 digit page number to be returned.</param>
		/// <param name="sortBy">The column to be sorted on.  e.g. RegionId, Title</param>
		/// <param name="sortOrder">The direction to be sorted on. e.g. ASC, DESC</param>
		/// <returns>RegionCollection</returns>
		RegionCollection GetAllRegionsForSite(int siteId, int pageSize, int pageIndex, string sortBy, string sortOrder);

		/// <summary>
		/// Returns all the regions for the site.
		/// </summary>
		/// <param name="siteId">The unique id of the site.</param>
		/// <returns></returns>
		RegionCollection GetAllRegionsForSite(int siteId);
		
		/// <summary>
		/// Returns the Default Region.
		/// </summary>
		/// <returns> Default Region </returns>
		Region GetDefaultRegion();

		/// <summary>
		/// Has no site filter, so the regions of every site are returned.
		/// </summary>
		RegionCollection GetAllRegions();

		/// <summary>
		/// Both filters are nullable, so either one can be left out by passing null.
		/// </summary>
		RegionCollection GetRegionsBySiteIdAndModifiedDate(int? siteId, DateTime? modifiedDate);
		
		/// <summary>
		/// The region ids go in as one comma delimited string.
		/// </summary>
		RegionCollection GetRegionsByIDList(string regionIdList);

		/// <summary>
		/// The limit caps how many updated regions one call returns.
		/// </summary>
		RegionCollection GetUpdatedRegions(int limit);
		/// <summary>
		/// Sets the modified flag on every region in the comma delimited id list at once.
		/// </summary>
		void UpdateModifiedStatusOfRegions(string regionIds, bool contentModified);
	}
}
