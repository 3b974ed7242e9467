/*
 * Resource subtype describing a list of articles: which article ids to show and how to display
 * them. The constructor fixes the resource type, and each setting is a persistable property whose
 * name is mirrored by a constant in AttributeNames.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class ArticleListResource : Resource
    {
        /// <summary>
        /// Each constant's value equals the name of the property it labels, e.g. "ArticleIds" for
        /// ArticleIds.
        /// </summary>
        internal new struct AttributeNames
        {
            internal const string ArticleIds = "ArticleIds";

            internal const string DisplaySettings = "DisplaySettings";

            internal const string SynopsisLength = "SynopsisLength";

            internal const string ShowReadMoreLink = "ShowReadMoreLink";

            internal const string CssClass = "CssClass";

            internal const string ArticleThumbnailSize = "ArticleThumbnailSize";
        }

        public ArticleListResource()
        {
            ResourceType = ResourceType.ArticleList;
        }

        [PersistableProperty]
        public string ArticleIds { get; set; }

        [PersistableProperty]
        public string DisplaySettings { get; set; }

        [PersistableProperty]
        public string SynopsisLength { get; set; }

        [PersistableProperty]
        public bool ShowReadMoreLink { get; set; }

        [PersistableProperty]
        public string CssClass { get; set; }

        [PersistableProperty]
        public string ArticleThumbnailSize { get; set; }
    }
}
