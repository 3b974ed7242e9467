/*
 * Declares LeadDeploySchedule access over IDao: schedules of one site, an overload without a site
 * id, and a site delete.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface ILeadDeployScheduleDao: IDao<LeadDeploySchedule>
    {
        LeadDeployScheduleCollection GetLeadSchedules(int siteId);
        LeadDeployScheduleCollection GetLeadSchedules();
        void DeleteLeadDeployScheduleListBySiteId(int siteId);
    }
}
