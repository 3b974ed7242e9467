/*
 * Declares data access for FixedGuidedBrowse entities on top of IDao. It adds reads and deletes
 * keyed by category or by site, a read of every row, and a read by a single string of ids.
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IFixedGuidedBrowseDao: IDao<FixedGuidedBrowse>
    {
        /// <summary>
        /// Both deletes here carry ClearCache(false). None of the readers carries a cache
        /// attribute.
        /// </summary>
        [ClearCache(false)]
        void DeleteFixedGuidedBrowsesByCategoryId(int categoryId);
    
        FixedGuidedBrowseCollection GetFixedGuidedBrowsesByCategoryId(int categoryId);
       
        [ClearCache(false)]
        void DeleteFixedGuidedBrowsesBySiteId(int siteId);
    
        FixedGuidedBrowseCollection GetFixedGuidedBrowsesBySiteId(int siteId);
        FixedGuidedBrowseCollection GetAllFixedGuidedBrowses();
        FixedGuidedBrowseCollection GetFixedGuidedBrowseCollection(string fixedGuidedBrowseIds);
    }
}
