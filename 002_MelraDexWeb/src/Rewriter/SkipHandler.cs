/*
 * Returns false only when a path matches the pattern and is not cacheservice.asmx, migrate.aspx or
 * bc_gonl.aspx; every other path returns true. For example, "/products/shoes" has no dot and gives
 * false, while "/css/site.css" matches nothing and gives true.
 */
using System.Text.RegularExpressions;
using System.Web;

namespace MelraDex.Web.Rewriter
{
    public class SkipHandler : IHandler
    {
        public bool Handle()
        {
            string localPath = HttpContext.Current.Request.Url.LocalPath.ToLowerInvariant();
            bool handled = true;

            if (!localPath.Contains("cacheservice.asmx") && !IsSkippedFile(localPath) && new Regex(@"^[^\.]*$|\.aspx$|\.ashx|\.pdf|.asmx|robots.txt|/sitemap([0-9_]*).xml").IsMatch(localPath))
            {
                handled = false;
            }

            return handled;
        }

        private bool IsSkippedFile(string localPath)
        {
            bool ret = false;
            if (localPath.Contains("migrate.aspx"))
            {
                ret = true;
            }
            else if (localPath.Contains("bc_gonl.aspx"))
            {
                ret = true;
            }
            return ret;
        }
    }
}
