/*
 * Resource subtype for an article image: file name, size, custom CSS, alt text and figure and zoom
 * switches. The constructor fixes the resource type; every property is persistable, and the image
 * name and alt text are also marked CustomTagsSupported.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class ImageResource : Resource
    {
        /// <summary>
        /// Named AttributeName, singular, unlike the AttributeNames structs in the sibling
        /// resources, so code referring to it must use this spelling.
        /// </summary>
        internal new struct AttributeName
        {
            internal const string ImageName = "ImageName";

            internal const string Width = "Width";

            internal const string Height = "Height";

            internal const string ImageCustomCss = "ImageCustomCss";

            internal const string ImageAltTag = "ImageAltTag";

            internal const string ImageFigure = "ImageFigure";

            internal const string ImageZoom = "ImageZoom";
        }

        public ImageResource()
        {
            ResourceType = ResourceType.Image;
        }

        [PersistableProperty]
        [CustomTagsSupported]
        public string ImageName { get; set; }

        [PersistableProperty]
        public string Width { get; set; }

        [PersistableProperty]
        public string Height { get; set; }

        [PersistableProperty]
        public string ImageCustomCss { get; set; }

        [PersistableProperty]
        [CustomTagsSupported]
        public string ImageAltTag { get; set; }

        [PersistableProperty]
        public bool ImageFigure { get; set; }

        [PersistableProperty]
        public bool ImageZoom { get; set; }
    }
}
