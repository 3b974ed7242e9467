using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer for sites, readable as a list, a sorted list or an id-keyed dictionary.
    /// </summary>
    public interface ISiteDao : IDao<Site>
    {
        /// <summary>
        /// Returns every site with no filter or sort order applied.
        /// </summary>
        SiteCollection SelectAll();

        /// <summary>
        /// Gets the site ids to sites dictionary.
        /// </summary>
        /// <returns></returns>
        Dictionary<int, Site> GetSitesDictionary();

        /// <summary>
        /// Gets the sites sorted by name
        /// </summary>
        /// <returns></returns>
        SiteCollection GetSitesSorted();
    }
}
