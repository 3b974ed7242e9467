using System.Web;

namespace MelraDex.Core.Templating
{
    /// <summary>
    /// Text helpers for scripting templates, which reach them as "util", e.g.
    /// &lt;%= util.HtmlEncode(context.ArticleDetail.Article.Title) %&gt;.
    /// </summary>
    public class ScriptingContentHelper
    {
        /// <summary>
        /// The text with HTML special characters encoded; null gives an empty string.
        /// </summary>
        public string HtmlEncode(string text)
        {
            return HttpUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
