using System.Net;

namespace MelraDex.Core.Templating
{
    /// <summary>
    /// Text helpers for scripting templates, which reach them as "util", e.g.
    /// &lt;%= util.HtmlEncode(context.ArticleDetail.Article.Title) %&gt;.
    /// </summary>
    public class ScriptingContentHelper
    {
        /// <summary>
        /// The text with HTML special characters encoded; null gives an empty string. WebUtility, not
        /// HttpUtility: outside a web application Mono's HttpUtility turns the process's configuration
        /// over to System.Web, after which the application's connection strings are no longer found.
        /// </summary>
        public string HtmlEncode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
