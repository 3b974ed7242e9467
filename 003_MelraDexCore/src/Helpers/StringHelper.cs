using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using MelraDex.Core.Services;
using MelraDex.Core.Templating;

namespace MelraDex.Core.Helpers
{
    /// <summary>
    /// Class for extending string datatype
    /// </summary>
    public static class StringHelper
    {
        private const string GoodAmpersand = "[GoodAmpersand]";

        /// <summary>
        /// Appends the source array to the destination array.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="destination">The destination.</param>
        /// <returns></returns>
        public static string[] MergeArrays(string[] source, string[] destination)
        {
            if (null != source && source.Length > 0)
            {
                if (destination == null)
                {
                    destination = new string[0];
                }

                int count = destination.Length;
                Array.Resize(ref destination, destination.Length + source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    destination[count++] = source[i];
                }
            }

            return destination;
        }

        /// <summary>
        /// Gets the string as an HTML encoded string.
        /// </summary>
        public static string HtmlEncode(string text)
        {
            char[] chars = text.ToCharArray();
            StringBuilder result = new StringBuilder(text.Length + (int)(text.Length * 0.1));
            foreach (char c in chars)
            {
                int value = Convert.ToInt32(c);
                if (value > 127)
                    result.AppendFormat("&#{0};", value);
                else
                    result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// Converts the string to a url friendly string.
        /// </summary>
        public static string FormatUrl(this string url)
        {
            string formattedUrl = Regex.Replace(url, "[^a-zA-Z0-9]+", "-");
            if (formattedUrl.StartsWith("-", StringComparison.Ordinal))
            {
                formattedUrl = formattedUrl.Substring(1, formattedUrl.Length - 1);
            }
            if (formattedUrl.EndsWith("-", StringComparison.Ordinal))
            {
                formattedUrl = formattedUrl.Substring(0, formattedUrl.Length - 1);
            }
            return formattedUrl;
        }

        /// <summary>
        /// Formats the filename by removing all unacceptable characters from the filename.
        /// </summary>
        public static string FormatFileName(string fileName)
        {
            return Regex.Replace(fileName, "[^a-zA-Z0-9]+", string.Empty);
        }

        /// <summary>
        /// Gets the comma separated string.
        /// </summary>
        public static string GetCommaSeparatedString<T>(this IEnumerable<T> list, Func<T, object> selector)
        {
            StringBuilder builder = new StringBuilder();
            foreach (T item in list)
            {
                builder.Append(selector.Invoke(item));
                builder.Append(",");
            }
            if (builder.Length > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Gets the separated string.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">The list.</param>
        /// <param name="selector">The selector.</param>
        /// <param name="separater">The separater.</param>
        /// <returns></returns>
        public static string GetSeparatedString<T>(this IEnumerable<T> list, Func<T, object> selector, string separater)
        {
            StringBuilder builder = new StringBuilder();
            foreach (T item in list)
            {
                builder.Append(selector.Invoke(item));
                builder.Append(separater);
            }

            if (builder.Length > 0)
            {
                int separaterLength = (separater ?? string.Empty).Length;
                builder.Remove(builder.Length - separaterLength, separaterLength);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Gets the comma separated string.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">The list.</param>
        /// <returns></returns>
        public static string GetCommaSeparatedString<T>(this IEnumerable<T> list)
        {
            StringBuilder builder = new StringBuilder();
            foreach (T item in list)
            {
                builder.Append(item);
                builder.Append(",");
            }
            if (builder.Length > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Gets the spaced comma separated string.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">The list.</param>
        /// <returns></returns>
        public static string GetSpacedCommaSeparatedString<T>(IEnumerable<T> list)
        {
            StringBuilder builder = new StringBuilder();
            foreach (T item in list)
            {
                builder.Append(item);
                builder.Append(", ");
            }
            if (builder.Length > 0)
            {
                builder.Remove(builder.Length - 2, 2);
            }
            return builder.ToString();
        }

        // removes the comma at the end of a string
        public static string RemoveEndingComma(string input)
        {
            string returnString = input;
            if (input.EndsWith(",", StringComparison.InvariantCulture))
            {
                returnString = input.Remove(input.Length - 1, 1);
            }
            return returnString;
        }

        // truncates text based on length specified
        // if by chance it hits in the middle of a word - 
        // this method will move it forward to the nearest space
        public static string Truncate(string input, int truncationLength)
        {
            string returnString = input;
            if (input.Length > truncationLength)
            {
                if (truncationLength > 0)
                {
                    int myTruncationLength = truncationLength - 1;
                    while (input[myTruncationLength] != ' ')
                    {
                        myTruncationLength++;
                        // let's avoid any endless loops
                        if (input.Length == myTruncationLength)
                        {
                            break;
                        }
                    }
                    truncationLength = myTruncationLength;
                }
                returnString = input.Substring(0, truncationLength) ;
            }
            return returnString;
        }

        // this removes all the HTML tags from a given string.
        public static string RemoveHtmlTags(string text)
        {
            return Regex.Replace(text, "<[^>]*>", " ", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// This will remove every non alphanumeric character and replace it with given character
        /// </summary>
        /// <param name="text"></param>
        /// <param name="replacement"></param>
        /// <returns></returns>
        public static string GetAlphanumericText(string text, string replacement)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsLetterOrDigit(text[i]))
                {
                    builder.Append(text[i]);
                }
                else
                {
                    builder.Append(replacement);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// This method ASSUMES XHTML based input text and will properly close all tags (so that
        /// no unmatched opening tags are present), etc.  This will NOT validate against any DTD,
        /// it will just attempt to enforce that all tags are closed properly.
        /// </summary>
        /// <param name="html">incorrect HTML</param>
        /// <returns>formatted HTML</returns>
        public static string FixHtmlTagErrors(string html)
        {
            string returnString = html;

            HtmlDocument document = new HtmlDocument();

            // HACK: These are set to what we expect. Calling code should verify that this is 
            // what they want.
            document.OptionAutoCloseOnEnd = true;
            document.OptionWriteEmptyNodes = true;
            document.LoadHtml(html);

            // Keep the original HTML when the parsed document is empty.
            if (!String.IsNullOrEmpty(document.DocumentNode.InnerHtml))
            {
                returnString = document.DocumentNode.InnerHtml;
            }

            return returnString;
        }

        /// <summary>
        /// Removes . , and ` outright, then turns ? : \ / * " &lt; &gt; | @ into underscores. For
        /// example, "St. Pete: A/B" gives "St Pete_ A_B". Null gives an empty string.
        /// </summary>
        public static string FormatContentName(string text)
        {
            if (!String.IsNullOrEmpty(text))
            {
                text = Regex.Replace(Regex.Replace(text, "[.,`]", string.Empty), @"[?:\\/*""<>|@]", "_");
            }
            return text ?? string.Empty;
        }

        /// <summary>
        /// This is used to format names used in PFU and GB urls. Plus signs between names are currently
        /// only allowed in region names at this time.
        /// </summary>
        /// <param name="text">Text to parameterize. For example product name</param>
        /// <returns>Parameterized text</returns>
        public static string FormatParameterizedUrlNames(string text)
        {
            // Spaces become underscores before tags are stripped. The space each tag leaves behind
            // is then removed by the character filter, so "a<br>b" becomes "ab".
            string currentText = text.Replace(" ", "_");

            currentText = RemoveHtmlTags(currentText);
            currentText = currentText.Replace("/", string.Empty);

            // Only ASCII letters, digits, underscore and hyphen survive. A plus sign is removed
            // here too.
            currentText = Regex.Replace(currentText, "[^a-zA-Z0-9_-]+", string.Empty);



            while (currentText.StartsWith("-", StringComparison.OrdinalIgnoreCase))
            {
                currentText = currentText.Substring(1, currentText.Length - 1);
            }

            while (currentText.StartsWith("_", StringComparison.OrdinalIgnoreCase))
            {
                currentText = currentText.Substring(1, currentText.Length - 1);
            }

            while (currentText.EndsWith("-", StringComparison.OrdinalIgnoreCase))
            {
                currentText = currentText.Substring(0, currentText.Length - 1);
            }

            while (currentText.EndsWith("_", StringComparison.OrdinalIgnoreCase))
            {
                currentText = currentText.Substring(0, currentText.Length - 1);
            }

            // A single Replace turns "___" into "__" because matches do not overlap, so this loops
            // until no double underscore remains.
            while (currentText.Contains("__"))
            {
                currentText = currentText.Replace("__", "_");
            }

            return currentText;
        }

        /// <summary>
        /// Surrounds the string with escaped double quotes
        /// </summary>
        /// <param name="value">string to encode</param>
        /// <returns>escaped string</returns>
        public static string EncodeJSString(string value)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\"");

            foreach (char c in value)
            {
                switch (c)
                {
                    case '\"':
                        sb.Append("\\\"");
                        break;
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    case '\b':
                        sb.Append("\\b");
                        break;
                    case '\f':
                        sb.Append("\\f");
                        break;
                    case '\n':
                        sb.Append("\\n");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    case '\t':
                        sb.Append("\\t");
                        break;
                    default:
                        int i = (int)c;
                        if (i < 32 || i > 127)
                        {
                            sb.AppendFormat("\\u{0:X04}", i);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }

            sb.Append("\"");

            return sb.ToString();
        }

        public static string GetArticleSectionXmlCompatibleText(string text)
        {
            // Matches an ampersand unless it starts a named entity of 2 to 6 letters or a decimal
            // reference of 2 to 4 digits. So "A & B &amp; C" becomes "A [GoodAmpersand] B &amp;
            // C". Hex references and shorter or longer numbers are replaced.
            Regex regex = new Regex(@"&(?![a-zA-Z]{2,6};|#[0-9]{2,4};)");
            return regex.Replace(text, GoodAmpersand);
        }

        /// <summary>
        /// Reverses GetArticleSectionXmlCompatibleText. Any literal "[GoodAmpersand]" already in
        /// the text also turns into "&amp;".
        /// </summary>
        public static string RestoreArticleSectionNormalText(string text)
        {
            return text.Replace(GoodAmpersand, "&");
        }

        public static string GetSha1Hash(string value)
        {
            System.Text.Encoding ascii = new System.Text.ASCIIEncoding();
            System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            byte[] bytes = sha1.ComputeHash(ascii.GetBytes(value));
            string hash = ascii.GetString(bytes);
            return hash;
        }

        /// <summary>
        /// This will remove HTML tags from the passed in text and then cut off any text after the
        /// truncationLength.
        /// </summary>
        /// <param name="original">text optionally with html</param>
        /// <param name="truncationLength">length to start cutting text off</param>
        /// <returns>returns a string with no html tags that is at most the lenght of 
        /// <paramref name="truncationLength"/></returns>
        public static string SubstringAfterRemovingHtmlTags(string original, int truncationLength)
        {
            // Tags become spaces before the cut, so those spaces count toward the length. Unlike
            // Truncate, the cut may split a word.
            string strippedHtml = RemoveHtmlTags(original);

            // Validate that the passed text is longer than the preferred length
            if (strippedHtml.Length > truncationLength)
            {
                strippedHtml = strippedHtml.Substring(0, truncationLength);
            }

            return strippedHtml;
        }

        /// <summary>
        /// Null, empty or whitespace scripts count as parsable. Only ArgumentException marks a
        /// script unparsable, and any other exception from Parser propagates.
        /// </summary>
        public static bool ValidateRubyScript(string script)
        {
            bool isParsable = true;

            try
            {
                if (!string.IsNullOrWhiteSpace(script))
                {
                    Parser rubyScriptParser = new Parser();
                    object program = rubyScriptParser.Parse(script);

                    if (program == null)
                    {
                        isParsable = false;
                    }
                }
            }
            catch (ArgumentException)
            {
                isParsable = false;
            }



            return isParsable;
        }

        /// <summary>
        /// This method will remove return alphanumeric characters and common symbols which are supported by excel workbook
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string GetAlphanumericTextForExcel(string text)
        {
            // Keeps ASCII letters, digits and _ . , @ # $ % ^ & * ( ). Spaces are removed as well.
            Regex regex = new Regex("[^a-zA-Z0-9_.,@#$%^&*()]+", RegexOptions.Compiled);
            return regex.Replace(text, string.Empty);
        }

        /// <summary>
        /// This method will return integer values from comma separated integer list
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<int> GetIntegerListFromCommaSeparatedList(string list)
        {
            List<int> integerList = new List<int>();
            string[] tempArray = list.Split(',');

            foreach (string tempString in tempArray)
            {
                int tempInt = 0;
                if (Int32.TryParse(tempString, out tempInt))
                {
                    integerList.Add(tempInt);
                }
            }

            return integerList;
        }

        /// <summary>
        /// This will convert given text into camel cased text with the first character lower case
        /// </summary>
        /// <param name="originalText"></param>
        /// <returns></returns>
        public static string GetCamelCaseText(string originalText)
        {
            string newFormattedText = string.Empty;

            if (!string.IsNullOrEmpty(originalText))
            {
                newFormattedText =
                    System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(
                        originalText).Replace(" ", string.Empty);
                newFormattedText = newFormattedText.Substring(0, 1).ToLowerInvariant() + newFormattedText.Substring(1);
            }

            return newFormattedText;
        }

        /// <summary>Removes the ending pipeline.</summary>
        /// <param name="input">The input.</param>
        /// <returns>String with ending pipeline removed</returns>
        public static string RemoveEndingPipeline(string input)
        {
            string returnString = input;
            if (input.EndsWith("|", StringComparison.InvariantCulture))
            {
                returnString = input.Remove(input.Length - 1, 1);
            }
            return returnString;
        }

        /// <summary>Removes the ending character.</summary>
        /// <param name="input">The input.</param>
        /// <param name="character">The ending character to remove.</param>
        /// <returns>String with ending character removed</returns>
        public static string RemoveEndingCharacter(string input, char character)
        {
            string returnString = input;
            if (input.EndsWith(character.ToString(), StringComparison.InvariantCulture))
            {
                returnString = input.Remove(input.Length - 1, 1);
            }
            return returnString;
        }

        /// <summary>Removes whitespaces around hyphens.</summary>
        /// <param name="stringValue">The string value.</param>
        /// <param name="character">The character.</param>
        /// <returns>String value without any whitespace around hyphens</returns>
        public static string RemoveLeadingAndTrailingWhitespaces(string stringValue, char character)
        {
            // Any whitespace on either side of a hyphen is removed, so "a  -  b" becomes "a-b".
            return Regex.Replace(stringValue, string.Format(@"([\s]*[-][\s]*)", character), "-");
        }

        /// <summary>
        /// This will convert given text into title cased text without spaces, with the first character upper case
        /// </summary>
        /// <param name="originalText"></param>
        /// <returns></returns>
        public static string GetTitleCaseText(string originalText)
        {
            string newFormattedText = string.Empty;

            if (!string.IsNullOrEmpty(originalText))
            {
                newFormattedText =
                    System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(
                        originalText).Replace(" ", string.Empty);
                newFormattedText = newFormattedText.Substring(0, 1).ToUpperInvariant() + newFormattedText.Substring(1);
            }

            return newFormattedText;
        }

        public static string RemoveCharacter(char character, string stringValue)
        {
            // Null or empty input is returned as is.
            if (!string.IsNullOrEmpty(stringValue))
            {
                stringValue = stringValue.Replace(character.ToString(System.Globalization.CultureInfo.InvariantCulture), string.Empty);
            }

            return stringValue;

        }

        /// <summary>
        /// This method returns the given list as space separated string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="selector"></param>
        /// <param name="separater"></param>
        /// <returns></returns>
        public static string GetSpacedSeparatedString<T>(this IEnumerable<T> list, Func<T, object> selector, string separater)
        {
            StringBuilder builder = new StringBuilder();
            foreach (T item in list)
            {
                builder.Append(selector.Invoke(item));
                builder.Append(string.Format(" {0} ", separater));
            }

            if (builder.Length > 0)
            {
                int paddedLength = string.Format(" {0} ", separater).Length;
                builder.Remove(builder.Length - paddedLength, paddedLength);
            }

            return builder.ToString();
        }

        public static string[] GetStringArray<T>(IList<T> list)
        {
            return list.Select(i => i.ToString()).ToArray();
        }

        /// <summary>
        /// this method gets a user friendly image size string in format "{Width} x {Height}"
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public static string GetFriendlyImageDimensions(Size size)
        {
            // For example, 640 by 480 gives "640 x 480".
            return string.Format("{0} x {1}", size.Width, size.Height);
        }
    }
}
