/*
 * Collection of CampaignEmailStats that also carries success and error counts for the whole set.
 */
using System.Collections.ObjectModel;

namespace MelraDex.BulkEmail
{
    public class CampaignEmailStatsCollection : Collection<CampaignEmailStats>
    {
        public int Success { get; set; }
        public int ErrorCount { get; set; }
    }
}
