/*
 * Reads the fields of a bulk email type, one field by type id and field id, or all fields of a
 * site, and deletes a site's fields.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IBulkEmailTypeFieldDao : IDao<BulkEmailTypeField>
    {
        BulkEmailTypeFieldCollection GetBulkEmailTypeFields(int bulkEmailTypeId);

        BulkEmailTypeField GetBulkEmailTypeField(int bulkEmailTypeId, int fieldId);

        BulkEmailTypeFieldCollection GetBulkEmailTypeFieldsForTheSite(int siteId);

        void DeleteBulkEmailTypeFieldBySiteId(int siteId);
    }
}
