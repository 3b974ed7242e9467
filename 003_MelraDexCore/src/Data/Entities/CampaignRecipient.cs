/*
 * One email recipient of a campaign on a site, with name and a per-recipient status.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class CampaignRecipient : EntityBase
    {
        public int CampaignId { get; set; }
        public int SiteId { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public CampaignRecipientStatus Status { get; set; }
    }
}
