using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Category, article and vendor fixed URLs of the demo site, and another site's articles shown on it.
    /// </summary>
    [Collection(PublicSite.Collection)]
    public class ContentUrlTests
    {
        [Fact]
        public void CategoryArticleAndVendorUrlsRewriteWithTheirQueryValues()
        {
            // the category's fixed guided browse gives asoids (rotor types: all enabled; capacity: the chosen
            // one; the matrix-title list none), the request's soids give mtsoids
            Answer category = PublicSite.Get("localhost:8080", "/centrifuges/?soids=1002");
            Assert.Equal(200, category.Status);
            Assert.Contains("rewritten to /Default.aspx?pageid=1003&amp;catid=1001&amp;asoids=1001,1002,1004&amp;mtsoids=1002&amp;soids=1002 --", category.Body);
            Assert.Contains("<h1>Category products</h1>", category.Body);

            Answer article = PublicSite.Get("localhost:8080", "/articles/centrifuge-care/");
            Assert.Contains("rewritten to /Default.aspx?pageid=1004&amp;aid=1001&amp;asoids=1001 --", article.Body);
            Assert.Contains("<h1>Article</h1>", article.Body);

            Answer vendor = PublicSite.Get("localhost:8080", "/vendors/acme/");
            Assert.Contains("rewritten to /Default.aspx?pageid=1005&amp;vendor=1 --", vendor.Body);
            Assert.Contains("<h1>Vendor</h1>", vendor.Body);
        }

        [Fact]
        public void AnotherSitesArticleRendersThroughThisSitesTemplatePageOrArticleDetail()
        {
            Answer plain = PublicSite.Get("localhost:8080", "/shop/guides/balancing-a-rotor/?ref=mail");
            Assert.Equal(200, plain.Status);
            Assert.Contains("rewritten to /Default.aspx?aid=1002&amp;ref=mail --", plain.Body);
            Assert.Contains("<h1>Article</h1>", plain.Body);

            Answer templated = PublicSite.Get("localhost:8080", "/shop/guides/rotor-care/");
            Assert.Contains("rewritten to /Default.aspx?aid=1003 --", templated.Body);
            Assert.Contains("<h1>Support article</h1>", templated.Body);
        }
    }
}
