/*
 * Ordered collection of BulkEmailListGrouping entries that adds no behaviour of its own.
 */
using System.Collections.ObjectModel;

namespace MelraDex.BulkEmail
{
    public class BulkEmailListGroupingCollection : Collection<BulkEmailListGrouping>
    {
        public BulkEmailListGroupingCollection() { }
    }
}
