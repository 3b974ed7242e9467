/*
 * Ordered list of CampaignUrlClicks, returned by IStatisticManager.GetCampaignClickDetails.
 */
using System.Collections.ObjectModel;

namespace MelraDex.BulkEmail
{
    public class CampaignUrlClicksCollection : Collection<CampaignUrlClicks>
    {

    }
}
