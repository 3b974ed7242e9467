/*
 * Holds link settings for an article resource. The constructor fixes ResourceType to Link. Every
 * settable value is marked PersistableProperty, and the text-like ones are also marked
 * CustomTagsSupported.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class LinkResource : Resource
    {
        /// <summary>
        /// Each constant's text equals the name of one property below, so keep the two in step when
        /// renaming either.
        /// </summary>
        internal struct AttributeNames
        {
            internal const string Url = "Url";
            internal const string IsInternalLink = "IsInternalLink";
            internal const string Text = "Text";
            internal const string Title = "Title";
            internal const string IsOpenInNewWindow = "IsOpenInNewWindow";
            internal const string CustomCss = "CustomCss";
            internal const string LinkImage = "LinkImage";
            internal const string UrlId = "UrlId";
            internal const string IsNoFollowLink = "IsNoFollowLink";
        }

        /// <summary>
        /// Initializes a new instance of the LinkResource class.
        /// </summary>
        public LinkResource()
        {
            // Set here so that every new instance reports the Link kind, including one
            // XmlSerializer builds through this parameterless constructor.
            ResourceType = ResourceType.Link;
        }

        [PersistableProperty]
        [CustomTagsSupported]
        public string Url { get; set; }

        [PersistableProperty]
        public bool IsInternalLink { get; set; }

        [PersistableProperty]
        [CustomTagsSupported]
        public string Text { get; set; }

        [PersistableProperty]
        [CustomTagsSupported]
        public string Title { get; set; }

        [PersistableProperty]
        public bool IsOpenInNewWindow { get; set; }

        [PersistableProperty]
        public string CustomCss { get; set; }

        /// <summary>
        /// UrlId is a non-nullable int, so an unset value reads as 0.
        /// </summary>
        [PersistableProperty]
        public int UrlId { get; set; }

        [PersistableProperty]
        [CustomTagsSupported]
        public string LinkImage { get; set; }

        /// <summary>
        /// IsNoFollowLink, like the other flags here, starts false.
        /// </summary>
        [PersistableProperty]
        public bool IsNoFollowLink { get; set; }
    }
}
