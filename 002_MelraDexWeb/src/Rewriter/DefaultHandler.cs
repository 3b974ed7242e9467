/*
 * This is the last-resort handler. It logs the unmatched URL as an error and serves the site's
 * "PageNotFoundError" page, keeping the incoming query string merged with the site context's own
 * parameters. It always returns true, so the chain ends here.
 */
namespace MelraDex.Web.Rewriter
{
    using System.Collections.Specialized;
    using System.Web;
    using MelraDex.Core;
    using MelraDex.Core.Services;

    #region Using Directives
    #endregion

    public class DefaultHandler : IHandler
    {
        #region Public Methods

        public bool Handle()
        {
            Log.Error("Page not found. Url : " + HttpContext.Current.Request.Url.AbsoluteUri);

            var siteId = SiteContext.Current.Site.Id;

            var queryStringParameters = new NameValueCollection(HttpContext.Current.Request.QueryString);
            // NameValueCollection.Add joins the values of a key found in both collections, e.g.
            // "x=1" and "x=2" become "1,2".
            queryStringParameters.Add(SiteContext.Current.QueryStringParameters);

            var siteService = ServiceFactory.CreateService<SiteService>();
            var page = siteService.GetPage(siteId, "PageNotFoundError");

            SiteContext.Current.LoadPage(page.Id);

            UrlRewriter.RewriteUrl(queryStringParameters);

            return true;
        }
        #endregion Public Methods
    }
}
