/*
 * Tests rewriter rules in memory. Request builds an HttpContext from a URL and places it in
 * HttpContext.Current, where the handlers and UrlRewriter read it. Dispose clears it after each
 * test, since xUnit creates and disposes a test-class instance per test. Private rules are reached
 * by name through reflection, so a renamed method fails at run time, not at build time.
 * ParameterizedFixedUrlHandler is created without running its constructor, which works only while
 * the tested method uses none of its fields.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Web;
using MelraDex.Web.Rewriter;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Rules of the public site's url rewriter that run without the web host: a request made in
    /// memory stands in for the real one.
    /// </summary>
    public class WebRewriterTests : IDisposable
    {
        public void Dispose()
        {
            HttpContext.Current = null;
        }

        private static void Request(string url)
        {
            var uri = new Uri(url);
            // HttpRequest takes the URL without its query and, separately, the query without its
            // leading '?'; the response writes into a StringWriter that nothing reads.
            HttpContext.Current = new HttpContext(
                new HttpRequest(string.Empty, uri.GetLeftPart(UriPartial.Path), uri.Query.TrimStart('?')),
                new HttpResponse(new StringWriter()));
        }

        private static bool Skips(string path)
        {
            Request("http://www.example.com" + path);
            // Handle's result is used as is: true means the rewriter stops for this path.
            return new SkipHandler().Handle();
        }

        private static object CallPrivate(object target, Type type, string name, params object[] arguments)
        {
            // Searching both static and instance non-public members lets one helper call either
            // kind; Invoke gets null as the target for a static method.
            var method = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            return method.Invoke(target, arguments);
        }

        [Fact]
        public void SkipHandlerPassesPagesRobotsAndSitemapsOn()
        {
            // Page paths, .aspx, .pdf and .asmx addresses, robots.txt and sitemap files all go on
            // to the later rewriter steps, so Skips is false for each.
            Assert.False(Skips("/products/pumps"));
            Assert.False(Skips("/default.aspx"));
            Assert.False(Skips("/brochure.pdf"));
            Assert.False(Skips("/search.asmx"));
            Assert.False(Skips("/robots.txt"));
            Assert.False(Skips("/sitemap0.xml"));
            Assert.False(Skips("/sitemap.xml"));
        }

        [Fact]
        public void SkipHandlerStopsStaticFilesTheCacheServiceAndSkippedPages()
        {
            // Static files under media and images, the cache service and the two named pages stop
            // the rewriter.
            Assert.True(Skips("/media/site.css"));
            Assert.True(Skips("/images/logo.png"));
            Assert.True(Skips("/cacheservice.asmx"));
            Assert.True(Skips("/migrate.aspx"));
            Assert.True(Skips("/bc_gonl.aspx"));
        }

        [Fact]
        public void FormattedRequestPathIsLowerCaseWithoutRootSlash()
        {
            Request("http://WWW.Example.com/");
            Assert.Equal("www.example.com", UrlRewriter.GetFormattedRequestPath());
            Request("http://www.example.com/En/Pumps");
            Assert.Equal("www.example.com/en/pumps", UrlRewriter.GetFormattedRequestPath());
        }

        [Fact]
        public void QueryStringPairsWithoutExactlyOneEqualsAreDropped()
        {
            // Trace: 'a=1' and 'c=4' split into exactly two parts; 'flag' gives one part and
            // 'b=2=3' gives three, so both are dropped and only a and c remain, in that order.
            var parameters = UrlRewriter.GetQueryStringParameters("?a=1&flag&b=2=3&c=4");
            Assert.Equal(new[] { "a", "c" }, parameters.AllKeys);
            Assert.Equal("4", parameters["c"]);
        }

        [Fact]
        public void MergedQueryStringsTakeTheSourceValueOfAKey()
        {
            // The second collection is the source: its pageid 2 replaces the first collection's 1,
            // and its extra aid is added.
            var merged = UrlRewriter.MergeQueryStringParameters(
                new NameValueCollection { { "pageid", "1" } },
                new NameValueCollection { { "pageid", "2" }, { "aid", "3" } });
            Assert.Equal("2", merged["pageid"]);
            Assert.Equal("3", merged["aid"]);
        }

        [Fact]
        public void FixedUrlSearchOptionsAreMergedIntoOneParameter()
        {
            // The third argument names the parameter to merge: an existing asoids=5 gets ',7,8'
            // appended, an empty query starts with asoids=7,8, and a query without the parameter
            // gets '&asoids=7' added.
            Assert.Equal("a=1&asoids=5,7,8", CallPrivate(null, typeof(FixedUrlHandler), "GetQueryString", "a=1&asoids=5", "7,8", "asoids"));
            Assert.Equal("asoids=7,8", CallPrivate(null, typeof(FixedUrlHandler), "GetQueryString", string.Empty, "7,8", "asoids"));
            Assert.Equal("a=1&asoids=7", CallPrivate(null, typeof(FixedUrlHandler), "GetQueryString", "a=1", "7", "asoids"));
        }

        [Fact]
        public void GuidedBrowsePathSegmentsBecomeQueryValues()
        {
            // Splitting on '/' puts an empty segment and 'x' first; after 'browse', segments are
            // read by position: gb12 loses its prefix for gbid, then catid, gbmis, gbcgi and
            // gbspi, and the last segment has '-' turned into ',' for soids.
            var parameters = (NameValueCollection)CallPrivate(
                new GuidedBrowseHandler(), typeof(GuidedBrowseHandler), "GetQueryStringParameters",
                new object[] { "/x/browse/gb12/34/a/b/c/1-2".Split('/') });
            Assert.Equal("12", parameters["gbid"]);
            Assert.Equal("34", parameters["catid"]);
            Assert.Equal("a", parameters["gbmis"]);
            Assert.Equal("b", parameters["gbcgi"]);
            Assert.Equal("c", parameters["gbspi"]);
            Assert.Equal("1,2", parameters["soids"]);

            // "/browse/" alone carries no values
            Assert.Empty(((NameValueCollection)CallPrivate(
                new GuidedBrowseHandler(), typeof(GuidedBrowseHandler), "GetQueryStringParameters",
                new object[] { "/browse/".Split('/') })).AllKeys);
        }

        [Fact]
        public void ParameterizedFixedUrlPathGivesSoidsAndMtsoids()
        {
            // The handler's fields open services; the path rule needs none of them.
            var handler = FormatterServices.GetUninitializedObject(typeof(ParameterizedFixedUrlHandler));
            // The segment after 'soids', 4-7, becomes 4,7 in both soids and mtsoids; 'cat' and
            // 'names' add nothing.
            var parameters = (NameValueCollection)CallPrivate(
                handler, typeof(ParameterizedFixedUrlHandler), "GetQueryStringParametersInPath",
                new object[] { "/pfu/12/soids/4-7/cat/names".Split('/') });
            Assert.Equal("4,7", parameters["soids"]);
            Assert.Equal("4,7", parameters["mtsoids"]);
            Assert.Null(parameters["cat"]);
        }

        [Fact]
        public void PdaParameterIsSplitIntoAnalyticsValues()
        {
            // The pda value splits on '|' into five parts: 12 to ncatid, 3 to ppim, 4-5 to soids
            // with its dash kept, 2 to vpim and pumps to search.
            Request("http://www.example.com/pumps/?pda=12|3|4-5|2|pumps");
            // The handler writes into SiteContext.Current, so a site context must exist before
            // Handle runs.
            SiteContext.Create(new Site { Id = 1, Code = "demo" });
            new CustomQueryParameterHandler().Handle();
            var parameters = SiteContext.Current.QueryStringParameters;
            Assert.Equal("12", parameters["ncatid"]);
            Assert.Equal("3", parameters["ppim"]);
            Assert.Equal("4-5", parameters["soids"]);
            Assert.Equal("2", parameters["vpim"]);
            Assert.Equal("pumps", parameters["search"]);
        }
    }
}
