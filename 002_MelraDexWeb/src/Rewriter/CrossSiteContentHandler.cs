/*
 * Serves an article whose fixed URL belongs to another site by showing it through the current
 * site's own article detail page. It reads SiteContext.Current.FixedUrl, which FixedUrlHandler
 * sets earlier in the chain, and acts only when that URL is an article owned by a different site.
 * The article's type is mapped to this site's matching article type, and the page comes from the
 * article's template or else from the site's "ArticleDetail" page. The request is then rewritten
 * with the article id as "aid"; if any lookup comes back empty, the method returns false and later
 * handlers run.
 */
namespace MelraDex.Web.Rewriter
{
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using System.Web;

    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Services;

    #region Using Directives
    #endregion

    public class CrossSiteContentHandler : IHandler
    {
        #region Public Methods

        public bool Handle()
        {
            bool handled = false;
            int? pageId = null;

            FixedUrl fixedUrl = SiteContext.Current.FixedUrl;

            if (fixedUrl != null
                && fixedUrl.SiteId != SiteContext.Current.Site.Id
                && fixedUrl.ContentType == ContentType.Article)
            {
                ArticleService articleService = ServiceFactory.CreateService<ArticleService>();
                Article article = articleService.GetArticle(fixedUrl.ContentId);

                if (article != null)
                {
                    // Finds the article type on this site that is linked to the article's own
                    // type. Without such a link the article is not shown here.
                    var articleTemplate = ServiceFactory.CreateService<ContentService>().GetContentToContentByContentTypesAssociatedContentId(
                            ContentType.ArticleType,
                            ContentType.ArticleType,
                            article.TypeId,
                            SiteContext.Current.Site.Id);

                    if (articleTemplate.Count > 0)
                    {
                        // If several associations exist, only the first is used.
                        ArticleType articleType = articleService.GetArticleType(articleTemplate[0].ContentId);

                        if (articleType != null)
                        {
                            // "aid" is added first, so the check below stops an incoming "aid"
                            // from replacing it while every other key is copied, e.g.
                            // "?aid=9&page=2" for article 5 gives aid=5&page=2.
                            var queryStringParameters = new NameValueCollection { { "aid", article.Id.ToString(CultureInfo.InvariantCulture) } };

                            var queryString = HttpContext.Current.Request.QueryString;

                            foreach (string key in queryString)
                            {
                                if (!queryStringParameters.AllKeys.Contains(key))
                                {
                                    queryStringParameters.Add(key, queryString[key]);
                                }
                            }

                            // load custom article details page for the article type
                            if (article.ArticleTemplateId.HasValue)
                            {
                                ArticleTypeTemplate articleTypeTemplateDetail = articleService.GetArticleTypeTemplate(
                                    articleType.Id,
                                    (int)article.ArticleTemplateId);

                                if (articleTypeTemplateDetail != null)
                                {
                                    if (articleTypeTemplateDetail.PageId.HasValue)
                                    {
                                        pageId = (int)articleTypeTemplateDetail.PageId;
                                    }
                                }
                            }

                            // This fallback runs when the article has no template, when the
                            // template is not found for this article type, or when the template
                            // has no page.
                            if (!pageId.HasValue)
                            {
                                var siteService = ServiceFactory.CreateService<SiteService>();
                                pageId = siteService.GetPageIdForSiteByName(SiteContext.Current.Site.Id, "ArticleDetail");
                            }

                            // Loads the chosen page into the site context, then rewrites with the
                            // collected parameters; returning true stops the chain.
                            SiteContext.Current.LoadPage((int)pageId);

                            UrlRewriter.RewriteUrl(queryStringParameters);
                            handled = true;
                        }
                    }
                }
            }

            return handled;
        }
        #endregion Public Methods
    }
}
