/*
 * A plain data holder for one piece of pane content in a bulk email campaign, tied to an email
 * template id.
 */
namespace MelraDex.Admin.Web.UI.BulkEmail
{
    public class CampaignPaneContent
    {
        /// <summary>
        /// This Id is for CampaignPaneContent
        /// </summary>
        public int Id { get; set; }
        public int ContentId { get; set; }
        public int ContentTypeId { get; set; }
        public string Pane { get; set; }
        public string Content { get; set; }
        public int EmailTemplateId { get; set; }
    }
}
