/*
 * Image size choices numbered implicitly 0 to 6, None through HeroImage. Each has an
 * EnumDisplayName label that spaces out its member name.
 */
using MelraDex.Core.Web.UI.DisplayAttributes;

namespace MelraDex.Core.Data.Entities
{
    public enum ThumbImagesSize
    {

        [EnumDisplayName(DisplayName = "None")]
        None,

        [EnumDisplayName(DisplayName = "Extra Large Image")]
        ExtraLargeImage,

        [EnumDisplayName(DisplayName = "Featured Image")]
        FeaturedImage,

        [EnumDisplayName(DisplayName = "Thumbnail Image")]
        ThumbnailImage,

        [EnumDisplayName(DisplayName = "Micro Image")]
        MicroImage,

        [EnumDisplayName(DisplayName = "Author Micro Image")]
        AuthorMicroImage,

        /// <summary>
        /// HeroImage is 6. Adding a member before it would renumber it.
        /// </summary>
        [EnumDisplayName(DisplayName = "Hero Image")]
        HeroImage
    }
}
