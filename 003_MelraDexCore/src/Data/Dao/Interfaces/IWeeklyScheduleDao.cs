/*
 * Extends IDao<WeeklySchedule> with get and delete by schedule id, plus a plural delete that takes
 * a site id instead.
 */
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IWeeklyScheduleDao : IDao<WeeklySchedule>
    {
        void DeleteWeeklySchedule(int scheduleId);
        WeeklySchedule GetWeeklySchedule(int scheduleId); 

        void DeleteWeeklySchedules(int siteId);
    }
}
