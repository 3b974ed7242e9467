/*
 * Links a rapid job id to an IsSynced flag.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class RapidProductUpdateJob : EntityBase
    {
        public int RapidJobId { get; set; }
        public bool IsSynced { get; set; }
    }
}
