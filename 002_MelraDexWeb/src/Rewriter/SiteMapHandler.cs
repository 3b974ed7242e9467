/*
 * Rewrites every request whose path ends in ".xml" or ".xml.gz", ignoring case, to
 * SiteMapXml.ashx, so any such file name is served there and not only sitemap files.
 */
using System;
using System.Web;

namespace MelraDex.Web.Rewriter
{
    public class SiteMapHandler : IHandler
    {
        public bool Handle()
        {
            var handled = false;
            if (HttpContext.Current.Request.Url.LocalPath.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ||
                HttpContext.Current.Request.Url.LocalPath.EndsWith(".xml.gz", StringComparison.OrdinalIgnoreCase))
            {
                handled = true;
                HttpContext.Current.RewritePath("~/Handlers/SiteMapXml.ashx", false);
            }
            return handled;
        }
    }
}
