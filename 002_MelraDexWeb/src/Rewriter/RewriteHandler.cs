/*
 * Rewrites requests whose SiteContext.FixedUrl is already set and belongs to the current site. The
 * request query string is merged with SiteContext.QueryStringParameters, such as "shid" from
 * SubhomeHandler, and a key present in both ends up with combined values.
 */
using System.Collections.Specialized;
using System.Web;

namespace MelraDex.Web.Rewriter
{
    public class RewriteHandler : IHandler
    {
        public bool Handle()
        {
            var handled = false;

            var fixedUrl = SiteContext.Current.FixedUrl;
            if (fixedUrl != null && fixedUrl.SiteId == SiteContext.Current.Site.Id)
            {
                handled = true;

                var queryStringParameters = new NameValueCollection(HttpContext.Current.Request.QueryString);
                queryStringParameters.Add(SiteContext.Current.QueryStringParameters);

                SiteContext.Current.QueryString = HttpContext.Current.Request.Url.Query;
                SiteContext.Current.LoadPage(fixedUrl.PageId);
                UrlRewriter.RewriteUrl(SiteContext.Current.FixedUrl, queryStringParameters);
            }
            return handled;
        }
    }
}
