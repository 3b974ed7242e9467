#region using

using System;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for BeLeadDeploySchedule.
    /// </summary>
    [Serializable]
    public class LeadDeploySchedule : EntityBase
    {
        /// <summary>
        /// Gets or sets the site id.
        /// </summary>
        /// <value>The site id.</value>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the weekday.
        /// </summary>
        /// <value>The weekday.</value>
        public DayOfWeek Weekday { get; set; }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>The time.</value>
        public string Time { get; set; }

        /// <summary>
        /// Gets or sets last end time. null = never
        /// </summary>
        /// <value>The last end time.</value>
        public DateTime? LastEndTime { get; set; }
    }
}
