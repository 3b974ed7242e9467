/*
 * Pairs a SpecificationType entity with a content id in one serializable object.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ContentSpecificationTypeInformation
    {

        public SpecificationType SpecificationType { get; set; }
        public int ContentId { get; set; }
    }
}
