/*
 * Lists a site's bulk email types, whole or paged and sorted, and deletes them by site id.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IBulkEmailTypeDao : IDao<BulkEmailType>
    {
        void DeleteBulkEmailType(int siteId);

        BulkEmailTypeCollection GetBulkEmailTypes(int siteId);

        /// <summary>
        /// The sort column and sort order are passed as strings together with the row range.
        /// </summary>
        BulkEmailTypeCollection GetBulkEmailTypes(int siteId, int startRowIndex, int endRowIndex, string sortBy,
                                                  string sortOrder);
    }
}
