/*
 * Tracks one task of a rapid job: its status and type, optional start and end times and duration,
 * an error flag and message, and a report path.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class RapidTask : EntityBase
    {
        public int RapidJobId { get; set; }
        public RapidStatus Status { get; set; }
        public RapidTaskType TaskType { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public bool IsError { get; set; }
        public string ErrorMessage { get; set; }
        public double? Duration { get; set; }
        public string ReportPath { get; set; }
    }
}
