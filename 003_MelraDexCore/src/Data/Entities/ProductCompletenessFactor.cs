/*
 * Holds completeness and incompleteness scores linking a content item to a factor content item
 * given by type, id and name.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ProductCompletenessFactor : EntityBase
    {
        public ContentType ContentType { get; set; }
        public int ContentId { get; set; }
        public ContentType FactorContentType { get; set; }
        public int FactorContentId { get; set; }
        public string FactorContentName { get; set; }
        public int CompletenessScore { get; set; }
        public int IncompletenessScore { get; set; }
    }
}
