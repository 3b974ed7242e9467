/*
 * Stores one named parameter value for a content item, identified by its content type and id.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class ContentParameter : EntityBase
    {
        public ContentType ContentTypeId { get; set; }

        public int ContentId { get; set; }
        public string ContentParameterType { get; set; }
        public string ContentParameterValue { get; set; }
    }
}
