/*
 * Stores a record count of one count type for a rapid task id.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class RapidTaskEffectedRecordCount : EntityBase
    {
        public int RapidTaskId { get; set; }
        public RapidTaskEffectedRecordCountType RapidTaskEffectedRecordCountType { get; set; }
        public int RecordCount { get; set; }
    }
}
