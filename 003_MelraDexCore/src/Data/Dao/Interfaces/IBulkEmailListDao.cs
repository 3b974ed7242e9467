/*
 * Reads bulk email lists for all sites, for one site, or for one site and EmailProvider pair, and
 * deletes a site's lists.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IBulkEmailListDao : IDao<BulkEmailList>
    {
        void DeleteBulkEmailList(int siteId);
        BulkEmailListCollection GetBulkEmailListBySite(int siteId);
        BulkEmailListCollection GetBulkEmailLists();
        BulkEmailList GetBulkEmailList(int siteId, EmailProvider provider);
    }
}
