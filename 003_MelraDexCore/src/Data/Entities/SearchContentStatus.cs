/*
 * Identifies one content item by site, content type and content id.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class SearchContentStatus : EntityBase
    {
        public int SiteId { get; set; }
        public ContentType ContentType { get; set; }
        public int ContentId { get; set; }
    }
}
