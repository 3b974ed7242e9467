/*
 * Declares GuidedBrowseUrl access over IDao: a paged list per site, and a single lookup by site,
 * fixed URL id and a string of search option ids. A site delete is marked ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IGuidedBrowseUrlDao: IDao<GuidedBrowseUrl>
    {
        GuidedBrowseUrlCollection GetGuidedBrowseUrlsBySiteId(int siteId, int startIndex, int endIndex);
       
        GuidedBrowseUrl GetGuidedBrowseUrlBySiteIdFixedUrlIdSearchOptions(int siteId, int fixedUrlId, string searchOptionIds);
       
        [ClearCache(false)]
        void DeleteGuidedBrowseUrlsBySiteId(int siteId);
    }
}
