/*
 * Declares LeadFieldOption access over IDao: the options of one lead field, and deletes by site id
 * or by public user id.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface ILeadFieldOptionDao : IDao<LeadFieldOption>
    {
        LeadFieldOptionCollection GetLeadFieldOptions(int leadFieldId);
        void DeleteLeadFieldOptionListBySiteId(int siteId);
        void DeleteLeadFieldOptionListByPublicUserId(int publicUserId);
    }
}
