/*
 * Turns an embedded-code resource into HTML: it resolves custom tags on the resource with the page
 * context, then wraps the embedded code verbatim in a div, or returns an empty string in
 * printer-friendly mode.
 */
using System.Text;

using MelraDex.Core.Web.Dto.Articles;

namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    /// <summary>
    /// Generates embedded code.
    /// </summary>
    internal class EmbededCode : IArticlePlugin
    {
        public bool IsPrinterFriendly { get; set; }

        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {
            EmbeddedCodeResource embeddedCodeResource = (EmbeddedCodeResource)resource;

            CustomTagInterpreter tagParser = new CustomTagInterpreter(siteId, articleId, pageName, pageTitle);
            // Tags are resolved before EmbeddedCode is read below; this call runs even when
            // printer-friendly mode returns nothing.
            tagParser.ResolveTags(embeddedCodeResource);

            if (!IsPrinterFriendly)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<div id=\"embeddedCode");
                sb.Append("\" class=\"embeddedcode\" >");
                // The code is appended as-is, with no encoding, so it is emitted as live markup.
                sb.Append(embeddedCodeResource.EmbeddedCode);
                sb.Append("</div>");

                return sb.ToString();
            }

            return string.Empty;
        }
    }
}
