/*
 * Links a campaign type to an email template, marking it as the default HTML template, the default
 * text template, or both.
 */
namespace MelraDex.Core.Data.Entities
{
    public class CampaignTypeEmailTemplate : EntityBase
    {
        public int CampaignTypeId { get; set; }
        public int EmailTemplateId { get; set; }
        public bool DefaultHtmlTemplate { get; set; }
        public bool DefaultTextTemplate { get; set; }
    }
}
