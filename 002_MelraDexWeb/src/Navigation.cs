using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace MelraDex.Web
{
    /// <summary>
    /// Url building for the public site.
    /// </summary>
    public static class Navigation
    {
        /// <summary>
        /// Appends the parameters to the url as an encoded query string, e.g. ("/a", {x=1, y=b c})
        /// gives "/a?x=1&amp;y=b+c"; a key with several values is repeated. No parameters gives
        /// the url unchanged.
        /// </summary>
        public static string BindQueryStringToUrl(string url, NameValueCollection queryString)
        {
            if (queryString == null || queryString.Count == 0)
            {
                return url;
            }

            var builder = new StringBuilder(url);
            var separator = url.Contains("?") ? '&' : '?';
            foreach (string key in queryString.AllKeys)
            {
                var values = queryString.GetValues(key);
                if (values == null)
                {
                    continue;
                }

                foreach (var value in values)
                {
                    builder.Append(separator);
                    separator = '&';

                    // A value without a name (as in "?flag") is written back without "=".
                    if (key != null)
                    {
                        builder.Append(HttpUtility.UrlEncode(key));
                        builder.Append('=');
                    }

                    builder.Append(HttpUtility.UrlEncode(value));
                }
            }

            return builder.ToString();
        }
    }
}
