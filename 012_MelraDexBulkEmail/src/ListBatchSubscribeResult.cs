/*
 * Outcome counts from ListBatchSubscribe: entries added, updated and failed.
 */
namespace MelraDex.BulkEmail
{
    public class ListBatchSubscribeResult
    {
        public int AddCount { get; set; }
        public int UpdateCount { get; set; }
        public int ErrorCount { get; set; }
    }
}
