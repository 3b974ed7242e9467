using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="DailySchedule" /> objects.
    /// </summary>
    public interface IDailyScheduleDao : IDao<DailySchedule>
    {
        /// <summary>
        /// Deletes daily schedule for a given id.
        /// </summary>
        /// <param name="scheduleId">The id of the schedule to delete.</param>
        void DeleteDailySchedule(int scheduleId);

        /// <summary>
        /// Gets the daily schedules for a specific id.
        /// </summary>
        /// <param name="scheduleId">The id for which schedules are to be loaded.</param>
        /// <returns>The daily schedules for a specific id.</returns>
        DailySchedule GetDailySchedule(int scheduleId);

        /// <summary>
        /// Deletes daily schedule for a given site.
        /// </summary>
        /// <param name="siteId">The id of the site for which schedules are to be deleted.</param>
        void DeleteDailyScheduleBySiteId(int siteId);
    }
}
