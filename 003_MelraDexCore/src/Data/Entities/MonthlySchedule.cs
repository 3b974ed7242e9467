using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a monthly schedule. Has an id used by the data provider to identify this
    /// uniquely. Also has a weekday, time, recurrence interval, startdate and an enddate.
    /// <remarks>
    /// Backing Table: sch_monthlyschedule
    /// </remarks>
    /// </summary>
    public class MonthlySchedule : EntityBase
    {
        public int ScheduleId { get; set; }
        /// <summary>
        /// Day is a plain int with no range check, unlike the DayOfWeek used by WeeklySchedule.
        /// </summary>
        public int Day { get; set; }
        /// <summary>
        /// Time is stored as a whole DateTime, although the name suggests only the time of day
        /// matters.
        /// </summary>
        public DateTime Time { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int RecurrenceInterval { get; set; }
    }
}
