/*
 * Declares GuidedBrowse access over IDao, with a read and a delete for each of two keys, category
 * id and site id. Both deletes carry ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IGuidedBrowseDao: IDao<GuidedBrowse>
    {
        GuidedBrowseCollection GetGuidedBrowsesByCategoryId(int categoryId);
        GuidedBrowseCollection GetGuidedBrowsesBySiteId(int siteId);
        [ClearCache(false)]
        void DeleteGuidedBrowsesByCategoryId(int categoryId);
        [ClearCache(false)]
        void DeleteGuidedBrowsesBySiteId(int siteId);
    }
}
