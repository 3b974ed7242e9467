/*
 * Holds a score for a public user id, with an optional DepreciatedTimestamp.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class PublicUserScore : EntityBase
    {
        public int PublicUserId { get; set; }
        public double PublicUserScoreValue  { get; set; }
        public DateTime? DepreciatedTimestamp { get; set; }
    }
}
