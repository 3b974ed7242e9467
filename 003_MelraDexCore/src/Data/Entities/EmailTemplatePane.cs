/*
 * Holds one pane string belonging to the email template with EmailTemplateId.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Entities
{
    public class EmailTemplatePane : EntityBase
    {
        public int EmailTemplateId { get; set; }
        public string Pane { get; set; }
    }
}
