using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data Access Layer that manages records in the SiteParameter table.
	/// </summary>	
	public interface ISiteParameterDao : IDao<SiteParameter>
	{
		/// <summary>
		/// Returns all parameters for given site Id.
		/// </summary>
		/// <param name="siteId">The site Id.</param>
		/// <returns>Collection of site parameters.</returns>
		SiteParameterCollection GetSiteParametersBySiteId(int siteId);
		/// <summary>
		/// Returns the single parameter of the given type for a site, since each site holds at most
		/// one value per parameter type.
		/// </summary>
		SiteParameter GetSiteParameter(int siteId, ParameterType type);

		/// <summary>
		/// Deletes all records of parameters for given site Id.
		/// </summary>
		/// <param name="siteId">The site Id.</param>
		[ClearCache(false)]
		void DeleteSiteParameters(int siteId);
	}
}
