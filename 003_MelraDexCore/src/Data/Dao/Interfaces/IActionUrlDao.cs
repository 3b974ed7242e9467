/*
 * Declares, on top of IDao<ActionUrl>, the lookups, the per-site delete and the restore for action
 * URLs, keyed by content type, content id and action id.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IActionUrlDao : IDao<ActionUrl>
    {
        /// <summary>
        /// Deletes by site id and is the only member here with a cache attribute, ClearCache with
        /// false.
        /// </summary>
        [ClearCache(false)]
        void DeleteActionUrlsBySiteId(int siteId);

        ActionUrl GetActionUrl(ContentType contentType, int contentId, int actionId);

        ActionUrlCollection GetActionUrls(ContentType contentType, int contentId);

        ActionUrlCollection GetActionUrls(ContentType contentType, int contentId, int actionId);

        ActionUrl GetActionUrl(ContentType contentType, int contentId, int actionId, GeoLocation location);

        /// <summary>
        /// Takes several content ids packed into one string, unlike the single int id of the other
        /// lookups, and returns a collection.
        /// </summary>
        ActionUrlCollection GetEnabledActionUrl(ContentType contentType, string contentIds, GeoLocation location);

        void RestoreActionUrl(ActionUrl actionUrl);
    }
}
