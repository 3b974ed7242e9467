/*
 * Counts of succeeded and failed items for a batch unsubscribe.
 */
namespace MelraDex.BulkEmail
{
    public class ListBatchUnsubscribeResult
    {
        public int SuccessCount { get; set; }
        public int ErrorCount { get; set; }
    }
}
