/*
 * Holds a site's email campaign: sender, subject, templates, status, provider id, scheduling
 * dates, recipient cap, lock state and error flag. Clone gives a copy meant to be stored as a new
 * row.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a campaign
    /// </summary>
    [Serializable]
    public class Campaign : EntityBase
    {
        public int SiteId { get; set; }
        public int CampaignTypeId { get; set; }
        public string Name { get; set; }
        public string FromName { get; set; }
        public string FromEmail { get; set; }
        public string Subject { get; set; }
        public string PreHeaderText { get; set; }
        public bool Private { get; set; }
        public int HtmlTemplateId { get; set; }
        public int? TextTemplateId { get; set; }
        public CampaignStatus Status { get; set; }
        public CampaignStatus NotifiedStatus { get; set; }
        public bool SentEmailReminder { get; set; }
        public string ProviderCampaignId { get; set; }
        public DateTime? CampaignScheduledDate { get; set; }
        public DateTime? CampaignDeployedDate { get; set; }
        public string SpecialComments { get; set; }
        public DateTime? CampaignRescheduledDate { get; set; }
        public int CappedRecipients { get; set; }
        public bool Locked { get; set; }
        public DateTime? LockedTimestamp { get; set; }
        public bool ErrorState { get; set; }

        public Campaign Clone()
        {
            // MemberwiseClone copies every field, including Status, ProviderCampaignId, the dates,
            // Locked and ErrorState. Only Id is reset to 0, so any other state the new campaign
            // should not inherit must be cleared by the caller.
            Campaign newCampaign = (Campaign)this.MemberwiseClone();
            newCampaign.Id = 0;
            return newCampaign;
        }
    }
}
