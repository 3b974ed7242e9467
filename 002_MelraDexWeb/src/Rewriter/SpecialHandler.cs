/*
 * Redirects a request whose formatted path, with the site's HttpAlias removed, is "/" or
 * "/default.aspx" to the scheme plus the alias; any other path is left unhandled.
 */
using System.Web;

namespace MelraDex.Web.Rewriter
{
    public class SpecialHandler : IHandler
    {
        public bool Handle()
        {
            var handled = false;

            var formattedUrl = UrlRewriter.GetFormattedRequestPath().Replace(SiteContext.Current.HttpAlias, string.Empty);
            if (formattedUrl == "/" || formattedUrl.ToLowerInvariant() == "/default.aspx")
            {
                var redirectUrl = HttpContext.Current.Request.Url.Scheme + "://" + SiteContext.Current.HttpAlias;

                handled = true;
                UrlRewriter.Redirect(redirectUrl);
            }

            return handled;
        }
    }
}
