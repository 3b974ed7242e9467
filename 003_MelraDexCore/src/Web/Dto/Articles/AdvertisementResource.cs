/*
 * Resource subtype for an advertisement slot; its constructor fixes the resource type and Position
 * is its one persistable property.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class AdvertisementResource : Resource
    {
        public new struct AttributeNames
        {
            public const string Position = "Position";
        }

        public AdvertisementResource()
        {
            ResourceType = ResourceType.Advertisement;
        }

        [PersistableProperty]
        public string Position { get; set; }
    }
}
