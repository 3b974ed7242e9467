/*
 * Declares GuidedBrowseSearchGroupSearchOption access over IDao: a read and a delete keyed by
 * search group id, and a site-wide delete. Both deletes carry ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IGuidedBrowseSearchGroupSearchOptionDao: IDao<GuidedBrowseSearchGroupSearchOption>
    {
        GuidedBrowseSearchGroupSearchOptionCollection GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId);
      
        [ClearCache(false)]
        void DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId);
      
        [ClearCache(false)]
        void DeleteGuidedBrowseSearchGroupSearchOptionsBySiteId(int siteId);
    }
}
