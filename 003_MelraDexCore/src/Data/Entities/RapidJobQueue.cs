/*
 * Queues an action for a vendor with a priority and queue time, and records start and stop times
 * and the outcome.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class RapidJobQueue : EntityBase
    {
        public int VendorId { get; set; }
        public DateTime QueueTime { get; set; }
        public DateTime? StartTime { get; set; }
        public string JobId { get; set; }
        public string Action { get; set; }
        public int Priority { get; set; }
        /// <summary>
        /// Nullable booleans allow a third state, null, beside true and false.
        /// </summary>
        public bool? Completed { get; set; }
        public DateTime? StopTime { get; set; }
        public bool? HasErrors { get; set; }
        public string ErrorDescription { get; set; }
    }
}
