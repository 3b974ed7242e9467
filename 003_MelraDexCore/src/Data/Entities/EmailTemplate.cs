/*
 * Stores a named email template's text for one site.
 */
namespace MelraDex.Core.Data.Entities
{
    public class EmailTemplate : EntityBase
    {
        public int SiteId { get; set; }
        public string TemplateName { get; set; }
        public string Template { get; set; }
    }
}
