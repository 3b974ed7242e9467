using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Product fixed URLs of the demo site (the public-site section of seed.sql) over HTTP.
    /// </summary>
    [Collection(PublicSite.Collection)]
    public class ProductUrlTests
    {
        [Fact]
        public void AProductUrlRendersItsPageMovesToItsParentOrShowsTheProductDisabledPage()
        {
            Answer product = PublicSite.Get("localhost:8080", "/products/centrifuge-x200/");
            Assert.Equal(200, product.Status);
            Assert.Contains("rewritten to /Default.aspx?pageid=1001&amp;pid=1001 --", product.Body);
            Assert.Contains("<h1>Product detail</h1>", product.Body);

            // no detail page of its own: its parent's fixed URL
            Answer child = PublicSite.Get("localhost:8080", "/products/rotor-r5/");
            Assert.Equal(301, child.Status);
            Assert.Equal("/products/centrifuge-x200/", child.Location);

            // disabled, and archived (no product row): the ProductDisabled page, its own pageid once
            Answer disabled = PublicSite.Get("localhost:8080", "/products/centrifuge-x50/");
            Assert.Contains("rewritten to /Default.aspx?pageid=1002&amp;pid=1003 --", disabled.Body);
            Assert.Contains("<h1>Product no longer available</h1>", disabled.Body);
            Answer archived = PublicSite.Get("localhost:8080", "/products/centrifuge-x10/");
            Assert.Contains("rewritten to /Default.aspx?pageid=1002&amp;pid=1004 --", archived.Body);
        }
    }
}
