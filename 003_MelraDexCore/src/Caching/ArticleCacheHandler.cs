/*
 * When the intercepted type is ArticleDao, each Article argument is used to look up
 * content-to-content associations through ContentService, keyed by the article's TypeId. For every
 * association found, the ArticleDao cache partition of its site is cleared, and so is the
 * partition of its associated site when that differs. Handle returns true only when some Article
 * argument had associations, which stops ClearCacheChain. Otherwise the chain moves on to later
 * handlers.
 */
using System;
using System.Globalization;

using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using MelraDex.Core.Services;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Article Cache Handler
    /// </summary>
    public class ArticleCacheHandler : CacheHandler
    {
        /// <summary>
        /// Handle method
        /// </summary>
        /// <returns>Bool</returns>
        public override bool Handle()
        {
            // Stays false unless an Article argument yields at least one association, so a false
            // result lets the chain fall through to later handlers.
            bool flag = false;

            // Only ArticleDao invocations with at least one argument qualify; any other type
            // returns false without lookups.
            if (TypeName == typeof(ArticleDao).Name &&
                Invocation.Parameters.Length > 0)
            {
                foreach (object parameter in Invocation.Parameters)
                {
                    // The check compares exact types, so an argument of a type derived from
                    // Article is not matched.
                    if (parameter.GetType() == typeof(Article))
                    {
                        var article = parameter as Article;
                        if (article != null)
                        {
                            // The same ArticleType value is passed for both content types, with
                            // the article's TypeId as the associated id and null as the last
                            // argument.
                            var associations =
                                ServiceFactory.CreateService<ContentService>().GetContentToContentByContentTypesAssociatedContentId(
                                    ContentType.ArticleType, ContentType.ArticleType, article.TypeId, null);
                            if (associations.Count > 0)
                            {
                                foreach (ContentToContent association in associations)
                                {
                                    // The partition key is the site id formatted with the
                                    // invariant culture; for example, SiteId 12 resets the prefix
                                    // stored under "ArticleDao" + "12".
                                    CachingInterceptor.ClearCache(TypeName, association.SiteId.ToString(CultureInfo.InvariantCulture));
                                    // A same-site association would only repeat the clear just
                                    // done, so the second clear is skipped.
                                    if (association.SiteId != association.AssociatedSiteId)
                                    {
                                        CachingInterceptor.ClearCache(TypeName, association.AssociatedSiteId.ToString(CultureInfo.InvariantCulture));
                                    }
                                }

                                // The loop does not break, so every Article argument is processed
                                // even after one has set the flag.
                                flag = true;
                            }
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Article Cache Handler Constructor
        /// </summary>
        /// <param name="typeName">Type Name</param>
        /// <param name="invocation">Method Invocation</param>
        public ArticleCacheHandler(string typeName, MethodInvocation invocation) : base(typeName, invocation)
        {
        }
    }
}
