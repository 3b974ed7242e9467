/*
 * Holds one log entry for a job: date, level, message, exception text, an optional count and the
 * action.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class RapidLog : EntityBase
    {
        public string JobId { get; set; }
        public DateTime Date { get; set; }
        public string Level { get; set; }
        public string Message { get; set; }
        public string Exception { get; set; }
        public int? Count { get; set; }
        public string Action { get; set; }
    }
}
