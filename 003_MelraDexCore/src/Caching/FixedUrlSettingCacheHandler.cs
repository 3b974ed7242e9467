/*
 * Handles FixedUrlSettingDao writes. For each FixedUrlSetting argument, it resolves the setting's
 * fixed URL. When that URL points at an article, it clears the dao's partitions for the sites of
 * all associations sharing the article's TypeId. It then clears the current context partition as
 * well. Handle returns true once any FixedUrlSetting argument is found.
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
    /// Fixed Url Setting Cache Handler
    /// </summary>
    public class FixedUrlSettingCacheHandler : CacheHandler
    {
        /// <summary>
        /// Handle method
        /// </summary>
        /// <returns>Bool</returns>
        public override bool Handle()
        {
            // Set only after a FixedUrlSetting argument has been processed; false lets the chain
            // continue to the default handler.
            bool flag = false;

            // Only FixedUrlSettingDao invocations with arguments qualify.
            if (TypeName == typeof(FixedUrlSettingDao).Name &&
            Invocation.Parameters.Length > 0)
            {
                foreach (object parameter in Invocation.Parameters)
                {
                    // Exact type match, as in the other handlers.
                    if (parameter.GetType() == typeof(FixedUrlSetting))
                    {
                        var fixedUrlSetting = parameter as FixedUrlSetting;
                        if (fixedUrlSetting != null)
                        {
                            // Site-specific clears run first, then the next line resets the
                            // prefixes for the current context partition and the empty partition.
                            ClearCache(fixedUrlSetting);
                            CachingInterceptor.ClearCache(TypeName);
                            // No break, so every FixedUrlSetting argument is processed.
                            flag = true;
                        }
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// Fixed url setting cache handler Constructor
        /// </summary>
        /// <param name="typeName">Type Name</param>
        /// <param name="invocation">Method Invocation</param>
        public FixedUrlSettingCacheHandler(string typeName, MethodInvocation invocation) : base(typeName, invocation)
        {
        }

        /// <summary>
        /// Clears the cache.
        /// </summary>
        /// <param name="fixedUrlSetting">The fixed url setting which has been deleted.</param>
        private void ClearCache(FixedUrlSetting fixedUrlSetting)
        {
            // New service instances are created on each call.
            FixedUrlService fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
            ArticleService articleService = ServiceFactory.CreateService<ArticleService>();
            ContentService contentService = ServiceFactory.CreateService<ContentService>();

            fixedUrlService.GetFixedUrlSettings(fixedUrlSetting.FixedUrlId);
            // The fixed URL is found through the setting's FixedUrlId.
            FixedUrl fixedUrl = fixedUrlService.GetFixedUrl(fixedUrlSetting.FixedUrlId);
            // For non-article fixed URLs nothing is cleared here, so only the context clear in
            // Handle applies.
            if (fixedUrl.ContentType == ContentType.Article)
            {
                // The fixed URL's ContentId is used as the article id.
                Article article = articleService.GetArticle(fixedUrl.ContentId);
                ContentToContentCollection contentToContentCollection =
                    contentService.GetContentToContentByContentTypesAssociatedContentId(ContentType.ArticleType,
                        ContentType.ArticleType, article.TypeId, null);
                if (contentToContentCollection.Count > 0)
                {
                    foreach (ContentToContent association in contentToContentCollection)
                    {
                        // SiteId 3, for example, resets the prefix stored under
                        // "FixedUrlSettingDao" + "3".
                        CachingInterceptor.ClearCache(TypeName,
                                                      association.SiteId.ToString(CultureInfo.InvariantCulture));
                        // Same-site associations skip the second clear, which would repeat the
                        // first.
                        if (association.SiteId != association.AssociatedSiteId)
                        {
                            CachingInterceptor.ClearCache(TypeName,
                                                          association.AssociatedSiteId.ToString(CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
        }
    }
}
