/*
 * Holds a view count for one content item on a site; unlike its neighbours it does not derive from
 * EntityBase.
 */
namespace MelraDex.Core.Data.Entities
{
    public class ContentPageViewCount   
    {
        public int SiteId { get; set; }
        public ContentType ContentType { get; set; }
        public int ContentId { get; set; }
        public int Views { get; set; }
        public int ContentPageViewId { get; set; }
    }
}
