/*
 * Sends GETs for the demo site's host to guided browse, compare and parameterised fixed URLs, and
 * checks either a 301 redirect or the query string the page reports it was rewritten to, with its
 * heading. The expected query strings are HTML-encoded, hence &amp; between parameters.
 */
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Guided browse, compare and parameterised fixed URLs of the demo site over HTTP.
    /// </summary>
    [Collection(PublicSite.Collection)]
    public class BrowseUrlTests
    {
        [Fact]
        public void GuidedBrowsesAndCompareRewriteToTheirPages()
        {
            // Path segments a, b and c become gbmis, gbcgi and gbspi, and the dash-separated ids
            // 1001-1004 become soids=1001,1004.
            Answer fixedBrowse = PublicSite.Get("localhost:8080", "/centrifuge-finder/a/b/c/1001-1004");
            Assert.Equal(200, fixedBrowse.Status);
            Assert.Contains("rewritten to /Default.aspx?fgbid=1001&amp;catid=1001&amp;gbmis=a&amp;gbcgi=b&amp;gbspi=c&amp;soids=1001,1004 --", fixedBrowse.Body);
            Assert.Contains("<h1>Browse products</h1>", fixedBrowse.Body);

            // the category's first guided browse is switched off: the second one
            Answer browse = PublicSite.Get("localhost:8080", "/products/browse/1001/");
            Assert.Equal(301, browse.Status);
            // The redirect names the enabled browse in the path as gb1002.
            Assert.Equal("/products/browse/gb1002/1001/", browse.Location);
            Answer browsePage = PublicSite.Get("localhost:8080", browse.Location);
            Assert.Contains("rewritten to /Default.aspx?gbid=1002&amp;catid=1001&amp;gbmis= --", browsePage.Body);
            Assert.Contains("<h1>Browse products</h1>", browsePage.Body);

            Answer compare = PublicSite.Get("localhost:8080", "/compare/?pids=1,1001");
            Assert.Contains("rewritten to /Default.aspx?pids=1,1001 --", compare.Body);
            Assert.Contains("<h1>Compare products</h1>", compare.Body);
        }

        [Fact]
        public void AParameterisedFixedUrlRendersItsPageOrMovesFromARetiredSearchOption()
        {
            // The soids segment appears both as soids and as mtsoids in the rewritten query.
            Answer page = PublicSite.Get("localhost:8080", "/pfu/1015/soids/1001-1004/centrifuges/fixed_angle_50_ml");
            Assert.Equal(200, page.Status);
            Assert.Contains("rewritten to /Default.aspx?pageid=1003&amp;catid=1001&amp;soids=1001,1004&amp;mtsoids=1001,1004 --", page.Body);

            // option 1003 is retired for 1002
            Answer retired = PublicSite.Get("localhost:8080", "/pfu/1015/soids/1003-1004/centrifuges/swing_bucket_50_ml?x=1");
            Assert.Equal(301, retired.Status);
            // The redirect puts 1002 in place of 1003, changes the name segments with it and keeps
            // the query string ?x=1.
            Assert.Equal("/pfu/1015/soids/1002-1004/Centrifuges/Swing_out_50_ml?x=1", retired.Location);
        }
    }
}
