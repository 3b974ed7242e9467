namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents an Task entity in VP.
    /// </summary>
    [Serializable]
    public class Task : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the TaskName.
        /// </summary>
        public string TaskName { get; set; }

        /// <summary>
        /// Gets and sets the SiteId.
        /// </summary>
        public int? SiteId { get; set; }

        /// <summary>
        /// Gets and sets the TaskType.
        /// </summary>
        public TaskType Type { get; set; }

        /// <summary>
        /// Gets and sets LastRunTime.
        /// </summary>
        public DateTime? LastRunTime { get; set; }

        /// <summary>
        /// Gets and sets Status.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets and sets Notification Emails
        /// </summary>
        public string NotificationEmails { get; set; }

        /// <summary>
        /// Gets and sets the email notification settings for the task.
        /// </summary>
        public TaskEmailNotificationSetting EmailNotificationSetting { get; set; }
        #endregion
    }
}
