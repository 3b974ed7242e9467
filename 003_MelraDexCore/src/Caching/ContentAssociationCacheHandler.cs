/*
 * Handles ContentToContentDao writes. For each ContentToContent argument, it clears the dao's
 * partition for the association's site. If the associated site differs, it clears that partition
 * and stops there. For same-site article associations, it loads the article and clears partitions
 * for the sites of all associations sharing the article's TypeId. Handle returns true once any
 * ContentToContent argument is found, so ClearCacheChain stops.
 */
using System.Globalization;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using MelraDex.Core.Services;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Content association cache handler.
    /// </summary>
    public class ContentAssociationCacheHandler : CacheHandler
    {
        /// <summary>
        /// Handle method
        /// </summary>
        /// <returns>Flag indicating whether handled or not</returns>
        public override bool Handle()
        {
            // Becomes true for any matching argument, whether or not further lookups find
            // anything.
            bool handled = false;

            // Only ContentToContentDao invocations with arguments qualify; any other type returns
            // false.
            if (TypeName == typeof(ContentToContentDao).Name &&
            Invocation.Parameters.Length > 0)
            {
                foreach (object parameter in Invocation.Parameters)
                {
                    // Exact type match, so derived types are not handled here.
                    if (parameter.GetType() == typeof(ContentToContent))
                    {
                        ContentToContent association = parameter as ContentToContent;
                        if (association != null)
                        {
                            // No break, so each ContentToContent argument is cleared in turn.
                            ClearCache(association);
                            handled = true;
                        }
                    }
                }
            }

            return handled;
        }

        /// <summary>
        /// Clears the cache.
        /// </summary>
        /// <param name="association">The association which has been deleted.</param>
        private void ClearCache(ContentToContent association)
        {
            // The site id, formatted with the invariant culture, is the partition key; SiteId 5
            // resets the prefix under the type name plus "5".
            CachingInterceptor.ClearCache(TypeName, association.SiteId.ToString(CultureInfo.InvariantCulture));
            if (association.SiteId != association.AssociatedSiteId)
            {
                CachingInterceptor.ClearCache(TypeName, association.AssociatedSiteId.ToString(CultureInfo.InvariantCulture));
                // Cross-site associations return here, so the article clearing below runs only
                // when both sites are the same.
                return;
            }

            // Clear cache for articles (as they are used to signify membership of them to a group as well)
            if (association.ContentType == ContentType.Article)
            {
                // Applies only to article associations; other content types stop after the single
                // site clear.
                ClearCacheForArticleAssociation(association);
            }
        }

        /// <summary>
        /// Clears cache for article association.
        /// </summary>
        /// <param name="association">Association</param>
        private void ClearCacheForArticleAssociation(ContentToContent association)
        {
            ArticleService articleService = ServiceFactory.CreateService<ArticleService>();
            ContentService contentService = ServiceFactory.CreateService<ContentService>();
            Article article = articleService.GetArticle(association.ContentId);
            // When no article is found for ContentId, nothing beyond the first site clear happens.
            if (article != null)
            {
                ContentToContentCollection associations = contentService.GetContentToContentByContentTypesAssociatedContentId(ContentType.ArticleType,
                    ContentType.ArticleType, article.TypeId, null);
                if (associations.Count > 0)
                {
                    foreach (ContentToContent association2 in associations)
                    {
                        // Here only each association's SiteId partition is cleared, not its
                        // AssociatedSiteId.
                        CachingInterceptor.ClearCache(TypeName, association2.SiteId.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="typeName">Type name.</param>
        /// <param name="invocation">The method invocation</param>
        public ContentAssociationCacheHandler(string typeName, MethodInvocation invocation)
            : base(typeName, invocation)
        {
        }
    }
}
