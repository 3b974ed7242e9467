/*
 * Sets completeness and incompleteness scores for a content property, given by id and name, of a
 * content type on a site.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ProductCompleteness : EntityBase
    {
        public int SiteId { get; set; }
        public ContentType ContentType { get; set; }
        public int ContentPropertyId { get; set; }
        public string ContentPropertyName { get; set; }
        public int CompletenessScore { get; set; }
        public int IncompletenessScore { get; set; }
    }
}
