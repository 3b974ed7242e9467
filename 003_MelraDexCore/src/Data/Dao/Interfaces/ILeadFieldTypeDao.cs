/*
 * Adds to IDao for LeadFieldType one read of the field types tied to a content type and id.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface ILeadFieldTypeDao : IDao<LeadFieldType>
    {
        LeadFieldTypeCollection GetLeadFieldTypeList(ContentType contentType, int contentId);
    }
}
