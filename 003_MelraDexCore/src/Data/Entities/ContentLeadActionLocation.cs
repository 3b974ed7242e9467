using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// The locations where a lead action of one piece of content (ContentType, ContentId) applies;
    /// Flag1 to Flag4 hold the country bits of a <see cref="GeoLocation"/>.
    /// </summary>
    [Serializable]
    public class ContentLeadActionLocation : EntityBase
    {
        public ContentType ContentType { get; set; }
        public int ContentId { get; set; }
        public int ActionId { get; set; }
        public long Flag1 { get; set; }
        public long Flag2 { get; set; }
        public long Flag3 { get; set; }
        public long Flag4 { get; set; }
    }
}
