/*
 * Declares LeadField access over IDao: the fields of one lead, and deletes by site id or by public
 * user id.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface ILeadFieldDao : IDao<LeadField>
    {
        LeadFieldCollection GetLeadFieldCollection(int leadId);

        void DeleteLeadFieldListBySiteId(int siteId);

        void DeleteLeadFieldsByPublicUserId(int publicUserId);
    }
}
