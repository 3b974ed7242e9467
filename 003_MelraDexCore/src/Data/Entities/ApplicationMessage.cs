/*
 * Carries a message's text, its application and message type, an optional site, a Show flag and an
 * optional start and end date.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ApplicationMessage : EntityBase
    {
        public int? SiteId { get; set; }
        public ApplicationType ApplicationType { get; set; }
        public MessageType MessageType { get; set; }
        public string MessageText { get; set; }
        public bool Show { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; } 
    }
}
