/*
 * Link entity assigning a specification type id to one content item, given by content type and id.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ContentSpecificationType : EntityBase
    {
        public ContentType ContentType { get; set; }
        public int ContentId { get; set; }
        public int SpecificationTypeId { get; set; }
    }
}
