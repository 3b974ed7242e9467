/*
 * Holds a named form definition with an optional site, content type and content id, and a
 * SavedAsXml flag.
 */
namespace MelraDex.Core.Data.Entities
{
    public class Form : EntityBase
    {
        public int? SiteId { get; set; }
        public ContentType? ContentType { get; set; }
        public int? ContentId { get; set; }
        public bool SavedAsXml { get; set; }
        public string Definition { get; set; }
        public string Name { get; set; }
    }
}
