/*
 * Records one click URL for a campaign recipient, keyed by the recipient's id.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class CampaignRecipientClickUrl : EntityBase
    {
        public int CampaignRecipientId { get; set; }
        public string ClickUrl { get; set; }
    }
}
