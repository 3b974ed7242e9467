namespace MelraDex.Core.Web.UI.Articles
{
    using System;
    using System.Globalization;

    public static class JqueryAutoCompleteHelper
    {
        private const string JasonText = "text";
        private const string JasonId = "id";
        private const string ArticleManagementAutoCompleteStartDelimiter = "(id=";
        private const string ArticleManagementAutoCompleteEndDelimiter = ")";

        /// <summary>
        /// Builds a JavaScript-style literal such as [{text:'Foo(id=5)',id:'5'}]. Line breaks
        /// become spaces. Backslashes and apostrophes in value are escaped with a backslash.
        /// </summary>
        public static string GetAutoCompleteJasonString(string value, int id)
        {
            return "[{text:'" + value.Replace('\n', ' ').Replace('\r', ' ').Replace("\\", "\\\\").Replace("'", "\\'") + ArticleManagementAutoCompleteStartDelimiter + id.ToString(CultureInfo.InvariantCulture) + ")',id:'" + id.ToString(CultureInfo.InvariantCulture) + "'}]";
        }

        /// <summary>
        /// Gives the same text as the autocomplete entry, for example "Foo" with 5 becomes
        /// "Foo(id=5)". This keeps the textbox and the list matching.
        /// </summary>
        public static string GetTextBoxDisplayString(string value, int id)
        {
            return value.Replace('\n', ' ').Replace('\r', ' ') + ArticleManagementAutoCompleteStartDelimiter + id.ToString(CultureInfo.InvariantCulture) + ")";
        }
    }
}
