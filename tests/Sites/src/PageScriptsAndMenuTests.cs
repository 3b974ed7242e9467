/*
 * Reads the home page and checks that its head links three script handlers under the
 * rand-20240101120000 path, with the footer handler as the last script before </body>, then
 * fetches handlers and compares their minified output. A file is added to the footer script folder
 * and a different rand path is requested, so the answer takes in the new file; finally deletes the
 * file again. The second test cuts out the menu list, removes whitespace between tags and compares
 * it whole.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The page's combined scripts and its menu over HTTP.
    /// </summary>
    [Collection(PublicSite.Collection)]
    public class PageScriptsAndMenuTests
    {
        [Fact]
        public void ThePageCarriesItsCombinedScriptsAndEachUrlServesItsFolderMinified()
        {
            string page = PublicSite.Get("localhost:8080", "/").Body;
            // Only the head is searched, so the three handlers must be linked there and not in the
            // body.
            string head = page.Substring(0, page.IndexOf("</head>", StringComparison.Ordinal));
            foreach (string handler in new[] { "AllSitesCommonJavaScript", "CommonJavaScript", "SiteSpecificHeaderScript" })
            {
                Assert.Contains("src=\"/rand-20240101120000/" + handler + ".ashx\"", head);
            }
            Assert.Matches("src=\"/rand-20240101120000/AllSitesCommonFooterJavaScript.ashx\">\\s*</script>\\s*</body>", page);

            // Media/Common/Js, then the site's Media/demo/Js: one minified script
            Answer common = PublicSite.Get("localhost:8080", "/rand-20240101120000/CommonJavaScript.ashx");
            Assert.StartsWith("text/javascript", common.ContentType);
            Assert.Equal("var melraDex=melraDex||{};melraDex.siteLoaded=function(){return!0};melraDex.siteCode=\"demo\";", common.Body);
            Assert.Equal("var melraDexHeader={site:\"demo\"};", PublicSite.Get("localhost:8080", "/rand-20240101120000/SiteSpecificHeaderScript.ashx").Body);

            // a second file in the footer folder comes back joined to the first once the cache key changes
            string added = PublicSite.SiteFile(Path.Combine("Media", "CommonFooter", "zz-added.js"));
            try
            {
                File.WriteAllText(added, "// added\nvar added = 1;\n");
                // in the folder's listing order
                string footer = PublicSite.Get("localhost:8080", "/rand-20240101120001/AllSitesCommonFooterJavaScript.ashx").Body;
                // Arguments are item then collection: the footer must equal one of the two
                // joinings, since either file may come first.
                Assert.Contains(footer, new[] { "var melraDexFooter={loaded:!0};var added=1;", "var added=1;var melraDexFooter={loaded:!0};" });
            }
            finally
            {
                // Deleted in finally so the footer folder is back to one file even when an
                // assertion fails.
                File.Delete(added);
            }
        }

        [Fact]
        public void TheMenuListsTheNavigablePagesOfTheSiteMapThroughTheAdapter()
        {
            string page = PublicSite.Get("localhost:8080", "/about-us/").Body;
            // Singleline lets .*? span lines and the lazy match stops at the first </ul>; removing
            // whitespace between tags makes the comparison independent of markup layout.
            string menu = Regex.Replace(Regex.Match(page, "<ul class=\"menu\">.*?</ul>", RegexOptions.Singleline).Value, ">\\s+<", "><");
            Assert.Equal("<ul class=\"menu\"><li class=\"first menuLeaf\"><a href=\"/\" class=\"menuLink\">Home</a></li>"
                + "<li class=\"last menuLeaf selected\"><a href=\"/about-us/\" class=\"menuLink\">About us</a></li></ul>", menu);
        }
    }
}
