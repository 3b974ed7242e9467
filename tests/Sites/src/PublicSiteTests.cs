using System.IO;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The public site over HTTP, with the demo sites of 003_MelraDexCore/db/seed.sql.
    /// </summary>
    public partial class PublicSiteTests : IClassFixture<PublicSite>
    {
        [Fact]
        public void AnAliasFindsItsSiteAndOtherHostsAreTurnedAwayOrShownOffline()
        {
            Answer home = PublicSite.Get("localhost:8080", "/");
            Assert.Equal(200, home.Status);
            Assert.Contains("<h1>Welcome to the demo site</h1>", home.Body);
            Assert.Contains("MelraDex demo site", home.Body);
            Assert.Contains("This is the home page of the demo site.", home.Body);
            Assert.Contains("<h1>Welcome to the demo site</h1>", PublicSite.Get("127.0.0.1:8080", "/").Body);

            Answer unknown = PublicSite.Get("unknown.example:8080", "/");
            Assert.Equal(500, unknown.Status);
            Assert.Contains("No website configured at unknown.example:8080", unknown.Body);

            Answer disabled = PublicSite.Get("disabled.localhost:8080", "/");
            Assert.Equal(302, disabled.Status);
            Assert.Equal("http://corp.example", disabled.Location);

            // the site's maintenance parameter: Offline.xml names the site's own page, Media/3/Offline.htm
            Assert.Contains("The maintenance demo is down for maintenance.", PublicSite.Get("maintenance.localhost:8080", "/").Body);

            // the application's offline setting: every site shows its Offline.xml message
            string config = PublicSite.SiteFile("web.config");
            string original = File.ReadAllText(config);
            try
            {
                File.WriteAllText(config, original.Replace(
                    "<add key=\"ApplicationOffline\" value=\"false\" />", "<add key=\"ApplicationOffline\" value=\"true\" />"));
                Answer offline = PublicSite.GetUntil("localhost:8080", "/about-us/", "down for maintenance");
                Assert.Equal("The demo site is down for maintenance. Please come back later.", offline.Body);
                Assert.Equal("Site down for maintenance.", PublicSite.Get("unknown.example:8080", "/").Body);
            }
            finally
            {
                File.WriteAllText(config, original);
            }
            Assert.Contains("<h1>About us</h1>", PublicSite.GetUntil("localhost:8080", "/about-us/", "<h1>About us</h1>").Body);
        }

        [Fact]
        public void CanonicalAddressesAreRedirectedPermanently()
        {
            Answer www = PublicSite.Get("shop.localhost:8080", "/shop-home/");
            Assert.Equal(301, www.Status);
            Assert.Equal("http://www.shop.localhost:8080/shop-home/", www.Location);
            Assert.Contains("<h1>Welcome to the shop</h1>", PublicSite.Get("www.shop.localhost:8080", "/").Body);

            Answer defaultPage = PublicSite.Get("localhost:8080", "/Default.aspx");
            Assert.Equal(301, defaultPage.Status);
            Assert.Equal("http://localhost:8080", defaultPage.Location);

            // an alias with a path: its root is the path without the trailing slash
            Answer slash = PublicSite.Get("intl.localhost:8080", "/en/");
            Assert.Equal(301, slash.Status);
            Assert.Equal("http://intl.localhost:8080/en", slash.Location);
            Assert.Contains("<h1>Welcome to the demo site</h1>", PublicSite.Get("intl.localhost:8080", "/en").Body);
        }

        [Fact]
        public void RobotsTxtListsTheSiteMapsThatAreServedFromTheSiteFolder()
        {
            Answer robots = PublicSite.Get("localhost:8080", "/robots.txt");
            Assert.Equal(200, robots.Status);
            Assert.Contains("Disallow: /search/", robots.Body);
            Assert.Contains("Disallow: /Handlers/", robots.Body);
            Assert.Contains("Sitemap: http://localhost:8080/Sitemaps/demo/sitemap.xml", robots.Body);

            // a site without robots files of its own gets the default file and, without site maps, no Sitemap line
            Answer shopRobots = PublicSite.Get("www.shop.localhost:8080", "/robots.txt");
            Assert.Equal("User-agent: *\nDisallow: /\n", shopRobots.Body);

            foreach (string path in new[] { "/Sitemaps/demo/sitemap.xml", "/sitemap.xml" })
            {
                Answer siteMap = PublicSite.Get("localhost:8080", path);
                Assert.Equal(200, siteMap.Status);
                Assert.StartsWith("text/xml", siteMap.ContentType);
                Assert.Contains("<loc>http://localhost:8080/about-us/</loc>", siteMap.Body);
            }
            Assert.Equal(404, PublicSite.Get("localhost:8080", "/sitemap7.xml").Status);
        }

        [Fact]
        public void AFixedUrlRendersItsPageAndAnUnknownPathThePageNotFoundPage()
        {
            Answer about = PublicSite.Get("localhost:8080", "/about-us/");
            Assert.Equal(200, about.Status);
            Assert.Contains("About us\n</title>", about.Body);
            Assert.Contains("<h2>About us</h2>", about.Body);
            Assert.Contains("The demo site runs on MelraDex.", about.Body);

            Answer missing = PublicSite.Get("localhost:8080", "/no-such-page/");
            Assert.Equal(200, missing.Status);
            Assert.Contains("<h1>Page not found</h1>", missing.Body);
            Assert.Contains("The page you asked for does not exist.", missing.Body);
        }
    }
}
