/*
 * Builds a fresh vendor and product on site 1, links them with the vendor as manufacturer and
 * gives the product a future featured period, then stages one sponsored-product row for a named
 * file and completes the update for that vendor. Afterwards the product has exactly one display
 * status, the staged one, and its Rank and SearchRank come from the file. The Collection attribute
 * puts the class in the "Category 8001" collection, so xUnit does not run it in parallel with
 * other classes of that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// A vendor's complete sponsored-product file: its featured periods replace the vendor's future ones, and a
    /// product featured now takes the file's rank.
    /// </summary>
    [Collection("Category 8001")]
    public class SponsoredProductTests
    {
        [Fact]
        public void ACompleteFileReplacesTheVendorsFeaturedPeriods()
        {
            MelraDex.Caching.Cache.Instance.Clear();
            var productService = ServiceFactory.CreateService<ProductService>();
            // Eight hex characters of a new Guid keep the vendor, product and file names distinct
            // between runs.
            string name = "sponsor " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var vendor = new Vendor { SiteId = 1, Name = name, InternalName = name, KeyWords = "", Description = "", Enabled = true };
            productService.SaveVendor(vendor);
            var product = new Product { SiteId = 1, Name = name, CatalogNumber = "SP-1", Rank = (int)Rank.Standard, DefaultRank = (int)Rank.Standard, Enabled = true };
            productService.SaveProduct(product);
            var vendorInformation = new ProductVendorInformation { ProductVendor = new ProductVendor { VendorId = vendor.Id, IsManufacturer = true, Enabled = true } };
            vendorInformation.PriceInformations.Add(new ProductVendorPriceInformation { Price = new ProductVendorPrice() });
            // The vendor link is saved with a single price entry; every other collection passed
            // here is empty.
            productService.SaveProductInformation(product, new ProductCategoryInformationCollection(), new SpecificationInformationCollection(),
                new ProductVendorInformationCollection { vendorInformation }, null, new ProductParameterCollection(), new ModelInformationCollection(),
                new ProductToProductInformationCollection(), string.Empty, false, new List<int>());
            // This period starts in 10 days, so it lies wholly in the future and the complete file
            // must replace it; Single() below fails if it survives.
            productService.SaveProductDisplayStatus(new ProductDisplayStatus
            {
                ProductId = product.Id, StartDate = DateTime.Now.AddDays(10), EndDate = DateTime.Now.AddDays(20), NewRank = Rank.FeaturedPlus, Enabled = true
            });

            var bulkUpdate = ServiceFactory.CreateService<SponsoredProductBulkUpdateService>();
            string file = name + ".xlsx";
            // The file's period started yesterday, so the product is featured now and its Rank
            // must take the file's status.
            DateTime start = DateTime.Today.AddDays(-1), end = DateTime.Today.AddDays(30);
            bulkUpdate.SponsoredProductBulkUpdateInsert(new List<SponsoredProduct>
            {
                new SponsoredProduct
                {
                    SourceFileName = file, ProductId = product.Id, CatalogNumber = "SP-1", FeaturedStatus = (int)Rank.Featured, SearchRank = 5,
                    StartDate = start, EndDate = end, VendorId = vendor.Id
                }
            });
            SponsoredProduct staged = bulkUpdate.GetSponsoredProductListForFile(file).Single();
            Assert.Equal(start, staged.StartDate);

            bulkUpdate.CompleteDataUpdate(file, vendor.Id);

            // Cleared so the reads below come from the database, not from entries cached before
            // CompleteDataUpdate.
            MelraDex.Caching.Cache.Instance.Clear();
            ProductDisplayStatus status = productService.GetProductDisplayStatusListByProductId(product.Id).Single();
            Assert.Equal(Rank.Featured, status.NewRank);
            Assert.Equal(new DateTime?[] { start, end }, new[] { status.StartDate, status.EndDate });
            Product featured = productService.GetProduct(product.Id);
            Assert.Equal((int)Rank.Featured, featured.Rank);
            Assert.Equal(5, featured.SearchRank);
        }
    }
}
