/*
 * Resource subtype for a multimedia gallery tied to a product, with custom CSS and a gallery type,
 * all persistable strings; the constructor fixes the resource type.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class MultimediaGalleryResource : Resource
    {
        /// <summary>
        /// The struct is public but only MultimediaGalleryType is a public constant; the other
        /// three are visible only inside the assembly.
        /// </summary>
        public new struct AttributeNames
        {
            internal const string ProductName = "ProductName";
            internal const string ProductId = "ProductId";
            internal const string CustomCss = "CustomCss";
            public const string MultimediaGalleryType = "MultimediaGalleryType";
        }

        public MultimediaGalleryResource()
        {
            ResourceType = ResourceType.MultimediaGallery;
        }

        [PersistableProperty]
        public string ProductId { get; set; }

        [PersistableProperty]
        public string ProductName { get; set; }

        [PersistableProperty]
        public string CustomCss { get; set; }

        [PersistableProperty]
        public string MultimediaGalleryType { get; set; }
    }
}
