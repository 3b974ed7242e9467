/*
 * Calls the style sheet combiner's private FixUrlPaths through reflection, and calls the content
 * parameter helper directly, with no web host. FixUrlPaths takes CSS text and the path of the file
 * it came from, then rewrites relative url() references against that file's folder and removes
 * their quotes.
 */
using System;
using System.Reflection;
using MelraDex.Core.Data.Entities;
using MelraDex.Web.ScriptOptimizer;
using MelraDex.Web.UI;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Rules of the public site's style sheet combiner and content parameter that run without the
    /// web host.
    /// </summary>
    public class WebUITests
    {
        private static string FixUrlPaths(string css, string cssFilePath)
        {
            // The lookup asks for a non-public static method, so Invoke gets null as its target.
            var method = typeof(StyleSheetCombinerHandler).GetMethod("FixUrlPaths", BindingFlags.NonPublic | BindingFlags.Static);
            return (string)method.Invoke(null, new object[] { css, cssFilePath });
        }

        [Fact]
        public void CombinedCssUrlsClimbOneFolderPerParentStep()
        {
            // Trace: the file's folder is /Media/Styles/Site; '../' climbs one step to
            // /Media/Styles before images/a.png is appended, and a bare b.png stays in
            // /Media/Styles/Site.
            Assert.Equal(
                "a{background:url(/Media/Styles/images/a.png)}",
                FixUrlPaths("a{background:url('../images/a.png')}", "/Media/Styles/Site/main.css"));
            Assert.Equal(
                "a{background:url(/Media/Styles/Site/b.png)}",
                FixUrlPaths("a{background:url(\"b.png\")}", "/Media/Styles/Site/main.css"));
        }

        [Fact]
        public void CombinedCssLeavesAbsoluteUrls()
        {
            // A URL with a scheme, or one already rooted at '/', is left exactly as written.
            const string css = "a{background:url(https://cdn.example.com/a.png)}";
            Assert.Equal(css, FixUrlPaths(css, "/Media/Styles/Site/main.css"));
            const string rooted = "a{background:url(/images/a.png)}";
            Assert.Equal(rooted, FixUrlPaths(rooted, "/Media/Styles/Site/main.css"));
        }

        [Fact]
        public void ContentParameterHasFourPartsBothWays()
        {
            // The string has four '|'-separated parts: content id, content type, associated type
            // and associated id, and an empty part is read as null.
            var parameter = ContentToContentParameterHelper.GetContentToContentParameter("5||3|");
            Assert.Equal(5, parameter.ContentId);
            Assert.Null(parameter.ContentType);
            Assert.Equal((ContentType)3, parameter.AssociatedContentType);
            Assert.Null(parameter.AssociatedContentId);
            // With three parts instead of four, there is no content id at all, even though the
            // first part is 5.
            Assert.Null(ContentToContentParameterHelper.GetContentToContentParameter("5|2|3").ContentId);

            // Formatting is the reverse: nulls become empty parts, so the same four-part string
            // comes back.
            Assert.Equal("5||3|", ContentToContentParameterHelper.GetContentToContentParameterString(5, null, (ContentType)3, null));
        }
    }
}
