/*
 * Resource subtype for a rating element whose one persistable string names a custom property; the
 * constructor fixes the resource type.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class RatingResource : Resource
    {
        internal new struct AttributeNames
        {
            internal const string RatingCustomPropertyName = "RatingCustomPropertyName";
        }

        public RatingResource()
        {
            ResourceType = ResourceType.Rating;
        }

        [PersistableProperty]
        public string RatingCustomPropertyName { get; set; }
    }
}
