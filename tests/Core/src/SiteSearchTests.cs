using System.Linq;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The SQL site search: SearchService indexes the site's modified products, then finds a
    /// product by a word of its text, against the seed of products 7000 and 7001.
    /// </summary>
    public class SiteSearchTests
    {
        [Fact]
        public void AnIndexedProductIsFoundByAWordOfItsText()
        {
            MelraDex.Caching.Cache.Instance.Clear();
            var search = ServiceFactory.CreateService<SearchService>();
            var inTheProductsCountry = new GeoLocation(1, 0, 0, 0, 0);

            search.UpdateModifiedProductContentText(1, 1);

            Assert.False(ServiceFactory.CreateService<ProductService>().GetProduct(7000).SearchContentModified);
            // 7001 holds the word too, but its only vendor is no manufacturer
            Assert.Equal(new[] { 7000 }, search.SearchContent(1, "quasar", ContentType.Product, 10, inTheProductsCountry).Select(r => r.ContentId));
            // the manufacturer's keywords are part of the text
            Assert.Equal("Quasar Ultracentrifuge", search.SearchContent(1, "spin", ContentType.Product, 10, inTheProductsCountry).Single().EntityName);
            Assert.Empty(search.SearchContent(1, "quasar", ContentType.Product, 10, new GeoLocation(2, 0, 0, 0, 0)));
            Assert.Empty(search.SearchContent(1, "nebula", ContentType.Product, 10, inTheProductsCountry));
        }
    }
}
