/*
 * Declares GuidedBrowseSearchGroup access over IDao. The read and delete by guided browse id also
 * take a GuidedBrowseType, so callers must supply both the id and its type. A site-wide delete is
 * also declared, and both deletes carry ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IGuidedBrowseSearchGroupDao: IDao<GuidedBrowseSearchGroup>
    {
        GuidedBrowseSearchGroupCollection GetGuidedBrowseSearchGroupsByGuidedBrowseId(int guidedBrowseId, GuidedBrowseType guidedBrowseType);
        [ClearCache(false)]
        void DeleteGuidedBrowseSearchGroupsByGuidedBrowseId(int guidedBrowseId, GuidedBrowseType guidedBrowseType);
       
        [ClearCache(false)]
        void DeleteGuidedBrowseSearchGroupsBySiteId(int siteId);
    }
}
