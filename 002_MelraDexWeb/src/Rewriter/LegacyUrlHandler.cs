/*
 * Redirects requests for old URLs to their current fixed URL. It acts only when no earlier handler
 * set SiteContext.Current.FixedUrl. It looks up the request path, with the site's HttpAlias
 * removed, as a legacy URL and follows its FixedUrlId to the current record. No match, or a match
 * on another site, returns false so later handlers such as VanityUrlHandler can try.
 */
namespace MelraDex.Web.Rewriter
{
    using System.Text;
    using System.Web;

    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Services;

    #region Using Directives
    #endregion

    public class LegacyUrlHandler : IHandler
    {
        #region Public Methods

        public bool Handle()
        {
            var handled = false;

            var fixedUrl = SiteContext.Current.FixedUrl;
            if (fixedUrl == null)
            {
                var path = UrlRewriter.GetFormattedRequestPath().Replace(SiteContext.Current.HttpAlias, string.Empty);

                var fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
                var legacyFixedUrl = fixedUrlService.GetLegacyFixedUrl(path);
                if (legacyFixedUrl != null)
                {
                    var newFixedUrl = fixedUrlService.GetFixedUrl(legacyFixedUrl.FixedUrlId);
                    if (newFixedUrl != null)
                    {
                        if (newFixedUrl.SiteId != SiteContext.Current.Site.Id)
                        {
                            return handled;
                        }

                        handled = true;

                        // for legacy urls, we do not want to rewrite the url, we want to redirect the browser
                        // i.e. we don't want to handle this as a content page, we can redirect to the content page
                        var url = new StringBuilder();
                        // At the application root ApplicationPath is "/" and is left out. Under a
                        // virtual directory such as "/shop" it is prefixed, giving e.g.
                        // "/shop/widgets".
                        if (HttpContext.Current.Request.ApplicationPath != "/")
                        {
                            url.Append(HttpContext.Current.Request.ApplicationPath);
                        }
                        
                        url.Append(newFixedUrl.Url);

                        // The incoming query string is carried over as key=value pairs joined by
                        // "&", e.g. "?a=1&b=2". Values are written as the collection returns them:
                        // decoded, with repeated keys comma-joined.
                        var queryString = HttpContext.Current.Request.QueryString;
                        if (queryString.Count > 0)
                        {
                            url.Append("?");

                            int i = 0;
                            foreach (string key in queryString)
                            {
                                if (i > 0)
                                {
                                    url.Append("&" + key + "=" + queryString[key]);
                                }
                                else
                                {
                                    url.Append(key + "=" + queryString[key]);
                                }

                                ++i;
                            }
                        }

                        UrlRewriter.Redirect(url.ToString());
                    }
                }
            }

            return handled;
        }
        #endregion Public Methods
    }
}
