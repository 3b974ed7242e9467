namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a schedule.
    /// <remarks>
    /// Backing Table: sch_schedule
    /// </remarks>
    /// </summary>
    public class Schedule : EntityBase
    {
        /// <summary>
        /// The ScheduleType field identifies the type of schedule. Each must map to one of 
        /// the supported Schedule Types defined in the ScheduleType entity.
        /// </summary>
        public ScheduleType ScheduleType { get; set; }

        /// <summary>
        /// The name of the time zone if applicable to this object. <see cref="System.TimeZoneInfo"/>
        /// </summary>
        public string TimeZoneId { get; set; }
    }
}
