using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a onetime schedule item. Has an id used by the data provider to identify it.
    /// Also has a datetime field used to schedule the task in the future.
    /// <remarks>
    /// Backing Table: sch_OnetimeSchedule
    /// </remarks>
    /// </summary>
    public class OnetimeSchedule : EntityBase
    {
        /// <summary>
        /// Links the one-time run to its parent Schedule row.
        /// </summary>
        public int ScheduleId { get; set; }
        /// <summary>
        /// This is the single moment the task runs, with no recurrence.
        /// </summary>
        public DateTime DateTime { get; set; }
    }
}
