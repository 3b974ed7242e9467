/*
 * Serializable view model built from a task history entity, copying ids, status text and code, and
 * turning start and end times into fixed-format text.
 */
using System;
using System.Globalization;

namespace MelraDex.Core.Web.Dto.Task
{
    [Serializable]
    public class TaskHistory
    {
        /// <summary>
        /// Twelve-hour clock with an AM/PM marker; under invariant culture a time of 14:05 renders
        /// its time part as "02:05 PM".
        /// </summary>
        private readonly string dateFormat = "MM/dd/yyyy hh:mm tt";

        public TaskHistory(Data.Entities.TaskHistory taskHistory)
        {
            TaskId = taskHistory.TaskId;
            TriggerId = taskHistory.TriggerId;
            StatusMessage = taskHistory.StatusMessage;
            StatusCode = taskHistory.StatusCode;
            Status = taskHistory.Status;
            // Invariant culture keeps the output the same whatever the server's locale.
            StartTime = taskHistory.StartTime.ToString(dateFormat, CultureInfo.InvariantCulture);
            EndTime = taskHistory.EndTime.ToString(dateFormat, CultureInfo.InvariantCulture);
        }

        public int TaskId { get; set; }

        public int TriggerId { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public string Status { get; set; }

        public string StatusMessage { get; set; }

        public Data.Entities.TaskStatusCode StatusCode { get; set; }
    }
}
