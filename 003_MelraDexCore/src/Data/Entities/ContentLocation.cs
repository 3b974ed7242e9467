/*
 * Maps one piece of content, given by content type and id, to a location given by location type
 * and id within a site, with an Exclude flag.
 */
namespace MelraDex.Core.Data.Entities
{
    public class ContentLocation : EntityBase   
    {
        public int ContentId { get; set; }
        public ContentType ContentType { get; set; }
        public LocationType LocationType { get; set; }
        public int LocationId { get; set; }
        public bool Exclude { get; set; }
        public int SiteId { get; set; }
    }
}
