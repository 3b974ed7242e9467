/*
 * Declares MonthlySchedule access over IDao, with a read and a delete by schedule id and a delete
 * by site id.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IMonthlyScheduleDao: IDao<MonthlySchedule>
    {
        void DeleteMonthlySchedule(int scheduleId);
        MonthlySchedule GetMonthlySchedule(int scheduleId);
        void DeleteMonthlyScheduleBySiteId(int siteId);
    }
}
