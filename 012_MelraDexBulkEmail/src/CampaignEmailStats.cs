/*
 * Holds one email address's open and click counts for a campaign, plus a dictionary of string keys
 * to click counts.
 */
using System.Collections.Generic;

namespace MelraDex.BulkEmail
{
    public class CampaignEmailStats
    {
        public string EmailAddress { get; set; }
        public int Opens { get; set; }
        public int Clicks { get; set; }
        public Dictionary<string, int> UrlClickStats { get; set; }
    }
}
