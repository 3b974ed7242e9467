/*
 * Joins a category-to-specification-type record with a specification type as a serializable pair.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CategorySpecificationTypeInformation
    {
        public CategorySpecificationType CategorySpecificationType { get; set; }
        public SpecificationType SpecificationType { get; set; }
    }
}
