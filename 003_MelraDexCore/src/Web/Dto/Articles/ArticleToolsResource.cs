/*
 * Resource subtype holding four on/off switches for article tools: email to a friend, print,
 * bookmark and share this page. The constructor fixes the resource type, and each switch is a
 * persistable bool that is false until set.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class ArticleToolsResource : Resource
    {
        /// <summary>
        /// Constant values equal the property names.
        /// </summary>
        internal new struct AttributeNames
        {
            internal const string IsShowEmailToFriend = "IsShowEmailToFriend";

            internal const string IsShowPrint = "IsShowPrint";

            internal const string IsShowBookmark = "IsShowBookmark";

            internal const string IsShowShareThisPage = "IsShowShareThisPage";
        }

        public ArticleToolsResource()
        {
            ResourceType = ResourceType.ArticleTools;
        }

        [PersistableProperty]
        public bool IsShowEmailToFriend { get; set; }

        [PersistableProperty]
        public bool IsShowPrint { get; set; }

        [PersistableProperty]
        public bool IsShowBookmark { get; set; }

        [PersistableProperty]
        public bool IsShowShareThisPage { get; set; }
    }
}
