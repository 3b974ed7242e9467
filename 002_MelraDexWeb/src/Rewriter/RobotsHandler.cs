/*
 * Rewrites any request whose path contains "robots.txt", in any letter case and at any position,
 * to the RobotsTxt.ashx handler.
 */
using System.Web;

namespace MelraDex.Web.Rewriter
{
    public class RobotsHandler : IHandler
    {
        public bool Handle()
        {
            var handled = false;
            if (HttpContext.Current.Request.Url.LocalPath.ToLowerInvariant().Contains("robots.txt"))
            {
                handled = true;
                HttpContext.Current.RewritePath("~/Handlers/RobotsTxt.ashx", false);
            }
            return handled;
        }
    }
}
