using System;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace MelraDex.Core.Web.UI
{
    /// <summary>
    /// HTML text helpers for rendering: truncation that keeps the markup well formed, and the
    /// plain text of a fragment (see also StringHelper.RemoveHtmlTags and FixHtmlTagErrors).
    /// </summary>
    public static class HtmlHelper
    {
        private static readonly Regex Whitespace = new Regex(@"\s+", RegexOptions.Compiled);
        private static readonly Regex Entity = new Regex(@"^&(#[0-9]+|#[xX][0-9a-fA-F]+|[a-zA-Z][a-zA-Z0-9]*);", RegexOptions.Compiled);
        private static readonly Regex ExtraBlankLines = new Regex(@"\n{3,}", RegexOptions.Compiled);

        /// <summary>
        /// Cuts an HTML fragment after maxLength characters of visible text (an entity such as
        /// "&amp;amp;" counts as one character and is never split). Elements open at the cut are
        /// closed, and trailingText is appended at the cut. A fragment whose text fits is returned
        /// unchanged. For example ("&lt;b&gt;Hello world&lt;/b&gt;", 5, "...") gives
        /// "&lt;b&gt;Hello...&lt;/b&gt;".
        /// </summary>
        public static string TruncateHtml(string html, int maxLength, string trailingText)
        {
            if (string.IsNullOrEmpty(html))
            {
                return html ?? string.Empty;
            }

            HtmlDocument document = new HtmlDocument();
            document.OptionAutoCloseOnEnd = true;
            document.LoadHtml(html);

            StringBuilder output = new StringBuilder();
            int remaining = Math.Max(maxLength, 0);
            bool truncated = false;

            foreach (HtmlNode node in document.DocumentNode.ChildNodes)
            {
                if (!AppendTruncated(node, output, ref remaining, ref truncated, trailingText ?? string.Empty))
                {
                    break;
                }
            }

            return truncated ? output.ToString() : html;
        }

        /// <summary>
        /// The text of an HTML fragment on one line: tags removed, entities decoded, runs of white
        /// space made one space. For example "&lt;i&gt;Fish&lt;/i&gt; &amp;amp; Chips" gives
        /// "Fish &amp; Chips". Null gives an empty string.
        /// </summary>
        public static string GetPureText(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }

            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html);

            StringBuilder text = new StringBuilder();
            AppendText(document.DocumentNode, text, false);

            return Whitespace.Replace(text.ToString(), " ").Trim();
        }

        /// <summary>
        /// The text of an HTML fragment with its line structure: line breaks, paragraphs, list
        /// items, headings, table rows and other block elements start new lines, scripts and styles
        /// are dropped, entities decoded and other white space collapsed. Null gives an empty
        /// string.
        /// </summary>
        public static string ConvertHtmlToPlaintext(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }

            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html);

            StringBuilder text = new StringBuilder();
            AppendText(document.DocumentNode, text, true);

            string[] lines = text.ToString().Replace("\r", string.Empty).Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = Whitespace.Replace(lines[i], " ").Trim();
            }

            return ExtraBlankLines.Replace(string.Join("\n", lines), "\n\n").Trim();
        }

        /// <summary>
        /// Writes the node into output until the text budget is spent. Returns false once the cut
        /// has been made, so that the caller stops after closing its own element.
        /// </summary>
        private static bool AppendTruncated(HtmlNode node, StringBuilder output, ref int remaining, ref bool truncated, string trailingText)
        {
            switch (node.NodeType)
            {
                case HtmlNodeType.Comment:
                    output.Append(node.OuterHtml);
                    return true;

                case HtmlNodeType.Text:
                    string text = node.InnerHtml;
                    int visible = CountVisibleCharacters(text);
                    if (visible <= remaining)
                    {
                        output.Append(text);
                        remaining -= visible;
                        return true;
                    }

                    output.Append(TakeVisibleCharacters(text, remaining));
                    output.Append(trailingText);
                    remaining = 0;
                    truncated = true;
                    return false;

                case HtmlNodeType.Element:
                    output.Append(GetStartTag(node));
                    bool goOn = true;
                    if (!HtmlNode.IsEmptyElement(node.Name))
                    {
                        foreach (HtmlNode child in node.ChildNodes)
                        {
                            if (!AppendTruncated(child, output, ref remaining, ref truncated, trailingText))
                            {
                                goOn = false;
                                break;
                            }
                        }
                        output.Append("</").Append(node.OriginalName).Append('>');
                    }
                    return goOn;

                default:
                    foreach (HtmlNode child in node.ChildNodes)
                    {
                        if (!AppendTruncated(child, output, ref remaining, ref truncated, trailingText))
                        {
                            return false;
                        }
                    }
                    return true;
            }
        }

        private static string GetStartTag(HtmlNode node)
        {
            StringBuilder tag = new StringBuilder();
            tag.Append('<').Append(node.OriginalName);
            foreach (HtmlAttribute attribute in node.Attributes)
            {
                tag.Append(' ').Append(attribute.OriginalName);
                if (attribute.Value != null)
                {
                    char quote = attribute.QuoteType == AttributeValueQuote.SingleQuote ? '\'' : '"';
                    tag.Append('=').Append(quote).Append(attribute.Value).Append(quote);
                }
            }
            if (HtmlNode.IsEmptyElement(node.Name))
            {
                tag.Append(" /");
            }
            tag.Append('>');
            return tag.ToString();
        }

        private static int CountVisibleCharacters(string text)
        {
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                i += EntityLength(text, i) - 1;
                count++;
            }
            return count;
        }

        private static string TakeVisibleCharacters(string text, int count)
        {
            int i = 0;
            for (int taken = 0; taken < count && i < text.Length; taken++)
            {
                i += EntityLength(text, i);
            }
            return text.Substring(0, i);
        }

        /// <summary>
        /// Length of the entity starting at index, or 1 when no entity starts there.
        /// </summary>
        private static int EntityLength(string text, int index)
        {
            if (text[index] != '&')
            {
                return 1;
            }

            Match match = Entity.Match(text.Substring(index, Math.Min(12, text.Length - index)));
            return match.Success ? match.Length : 1;
        }

        private static void AppendText(HtmlNode node, StringBuilder text, bool keepLines)
        {
            switch (node.NodeType)
            {
                case HtmlNodeType.Comment:
                    return;

                case HtmlNodeType.Text:
                    text.Append(HtmlEntity.DeEntitize(Whitespace.Replace(node.InnerHtml, " ")));
                    return;
            }

            string name = node.Name.ToLowerInvariant();
            if (name == "script" || name == "style")
            {
                return;
            }

            bool isBlock = IsBlockElement(name);
            if (name == "br")
            {
                text.Append(keepLines ? "\n" : " ");
                return;
            }
            if (isBlock)
            {
                AppendLineBreak(text, keepLines, 1);
            }

            foreach (HtmlNode child in node.ChildNodes)
            {
                AppendText(child, text, keepLines);
            }

            if (isBlock)
            {
                // Paragraphs and headings are followed by a blank line.
                AppendLineBreak(text, keepLines, name == "p" || (name.Length == 2 && name[0] == 'h' && char.IsDigit(name[1])) ? 2 : 1);
            }
            else if (name == "td" || name == "th")
            {
                text.Append(keepLines ? "\t" : " ");
            }
        }

        /// <summary>
        /// Ends the current line (and adds blank lines up to the count given) unless the text
        /// already ends so.
        /// </summary>
        private static void AppendLineBreak(StringBuilder text, bool keepLines, int count)
        {
            if (!keepLines)
            {
                text.Append(' ');
                return;
            }

            int trailing = 0;
            for (int i = text.Length - 1; i >= 0 && (text[i] == '\n' || text[i] == ' ' || text[i] == '\t'); i--)
            {
                if (text[i] == '\n')
                {
                    trailing++;
                }
            }

            if (text.Length == 0)
            {
                return;
            }
            for (int i = trailing; i < count; i++)
            {
                text.Append('\n');
            }
        }

        private static bool IsBlockElement(string name)
        {
            switch (name)
            {
                case "p":
                case "div":
                case "li":
                case "ul":
                case "ol":
                case "dl":
                case "dt":
                case "dd":
                case "tr":
                case "table":
                case "h1":
                case "h2":
                case "h3":
                case "h4":
                case "h5":
                case "h6":
                case "blockquote":
                case "pre":
                case "hr":
                case "section":
                case "article":
                case "header":
                case "footer":
                    return true;
                default:
                    return false;
            }
        }
    }
}
