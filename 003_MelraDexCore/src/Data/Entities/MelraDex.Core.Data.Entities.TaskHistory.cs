namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents a Task History entity in VP.
    /// </summary>
    [Serializable]
    public class TaskHistory : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the task id.
        /// </summary>
        public int TaskId { get; set; }

        /// <summary>
        /// Gets and sets the trigger Id.
        /// </summary>
        public int TriggerId { get; set; }

        /// <summary>
        /// Gets and sets the StartTime.
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Gets and sets the EndTime.
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Gets and sets the status.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets and sets the StatusMessage.
        /// This is for the long version of the output
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Gets and sets the StatusCode enum value.
        /// </summary>
        public TaskStatusCode StatusCode { get; set; }
        #endregion
    }
}
