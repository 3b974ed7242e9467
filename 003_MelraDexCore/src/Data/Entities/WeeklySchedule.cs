using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a week schedule. Has an id used by the data provider to identify this
    /// uniquely. Also has a weekday, time, recurrence interval, startdate and a enddate.
    /// <remarks>
    /// Backing Table: sch_weeklyschedule
    /// </remarks>
    /// </summary>
    public class WeeklySchedule : EntityBase
    {
        public int ScheduleId { get; set; }
        /// <summary>
        /// Weekday uses DayOfWeek, so its values run from Sunday as 0 to Saturday as 6.
        /// </summary>
        public DayOfWeek Weekday { get; set; }
        public DateTime Time { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int RecurrenceInterval { get; set; }
    }
}
