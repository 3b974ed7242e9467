/*
 * Pairs a content item with an associated content item, each with its own content type and site
 * id, and gives the pair an integer Score.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ContentToContentAuto : EntityBase
    {
        public int ContentId { get; set; }
        public ContentType ContentType { get; set; }
        public int AssociatedContentId { get; set; }
        public int SiteId { get; set; }
        public ContentType AssociatedContentType { get; set; }
        public int AssociatedSiteId { get; set; }
        public int Score { get; set; }
    }
}
