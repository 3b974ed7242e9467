using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on RegionLocation types within the data access layer
	/// </summary>
	
	public interface IRegionLocationDao : IDao<RegionLocation>
	{
		/// <summary>
		/// Returns the RegionLocationCollection filtered by RegionId.
		/// </summary>
		/// <param name="regionId">The id of the Region.</param>
		/// <returns>RegionLocationCollection</returns>
		RegionLocationCollection GetRegionLocationCollectionByRegionId(int regionId);

		/// <summary>
		/// Deletes the RegionLocations with the RegionId.
		/// </summary>
		/// <param name="regionId">The id of the Region.</param>
		void DeleteRegionLocationsForRegion(int regionId);

		/// <summary>
		/// Deletes locations across every region of a site.
		/// </summary>
		void DeleteRegionLocationsBySiteId(int siteId);
	}
}
