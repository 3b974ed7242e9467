/*
 * Ordered collection of ListSegment items, passed when creating or updating campaigns.
 */
using System.Collections.ObjectModel;

namespace MelraDex.BulkEmail
{
    public class ListSegmentCollection : Collection<ListSegment>
    {
        public ListSegmentCollection()
        {
        }
    }
}
