/*
 * Declares per-campaign reporting a provider supplies, each call taking a campaign id: click
 * details as CampaignUrlClicks, string lists for opens, clicks, recipients, unsubscribes and hard
 * bounces, a string map for soft bounces, and a total open count.
 */
using System.Collections.Specialized;
using System.Collections.Generic;

namespace MelraDex.BulkEmail.Interfaces
{
    public interface IStatisticManager
    {
        CampaignUrlClicksCollection GetCampaignClickDetails(string campaignId);
        StringCollection GetCampaignUnsubscribes(string campaignId);
        Dictionary<string, string> GetCampaignSoftBounces(string campaignId);
        StringCollection GetCampaignHardBounces(string campaignId);
        StringCollection GetCampaignOpens(string campaignId);
        StringCollection GetCampaignClicks(string campaignId);
        StringCollection GetCampaignRecipients(string campaignId);
        int GetCampaignTotalOpens(string campaignId);
    }
}
