/*
 * Carries one campaign and its type with a deploy date and delivery figures: click-through, open,
 * bounce and unsubscribe rates, plus total sent. The rates are plain doubles with no range
 * enforced here.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [Serializable]
    public class CampaignStatisticInformation
    {
        public CampaignType CampaignType { get; set; }
        public Campaign Campaign { get; set; }
        public DateTime DeployDate { get; set; }
        public double ClickThroughRate { get; set; }
        public double OpenRate { get; set; }
        public double BounceRate { get; set; }
        public double UnsubscribeRate { get; set; }
        public int TotalSent { get; set; }
    }
}
