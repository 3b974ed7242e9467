using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer for sub homes of a site.
    /// </summary>
    public interface ISubHomeDao : IDao<SubHome>
    {
        /// <summary>
        /// Gets the hub home list by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        SubHomeCollection GetSubHomesBySiteId(int siteId);

        /// <summary>
        /// Gets the hub home list by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <returns></returns>
        SubHomeCollection GetSubHomesBySiteIdWithSorting(int siteId, string sortBy, string sortOrder);

        /// <summary>
        /// Gets the enabled subhome list by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        SubHomeCollection GetEnabledSubHomesBySiteId(int siteId);
    }
}
