/*
 * Segment rules plus a MatchCondition saying whether any or all of them must hold.
 */
using System.Collections.ObjectModel;

namespace MelraDex.BulkEmail
{
    public class SegmentOptionCollection : Collection<SegmentOption>
    {
        public MatchCondition Condition { get; set; }
    }
}
