/*
 * Holds, for one schedule id, a Time, a start and end date and an integer recurrence interval.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    public class DailySchedule : EntityBase
    {
        public int ScheduleId { get; set; }
        public DateTime Time { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int RecurrenceInterval { get; set; }
    }
}
