/*
 * Builds a vendor through SaveVendor, then a parent and a child product, and saves the parent's
 * category, vendor price and child link in one SaveProductInformation call. Each part is then read
 * back, including the child's parents and a citation matched by DOI and PubMed id. A second test
 * saves a vendor, then tries a second vendor with the first one's fixed URL, and expects the save
 * to throw and leave no vendor behind. Names carry a random eight-character suffix so that
 * repeated runs against the same seeded database do not collide. The xUnit collection keeps these
 * tests from running in parallel with the other tests that use category 8001.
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
    /// The product catalogue as the admin saves it: a vendor with its contact, URL and fixed URL, a product with
    /// its category, vendor price and a related child product, and a citation, each read back through Core's
    /// services on the MariaDB stand-in (seed: site 1, category 8001).
    /// </summary>
    [Collection("Category 8001")]
    public class ProductCatalogueTests
    {
        [Fact]
        public void SavedVendorProductAndCitationAreReadBack()
        {
            MelraDex.Caching.Cache.Instance.Clear();
            var productService = ServiceFactory.CreateService<ProductService>();
            string name = "catalogue " + Guid.NewGuid().ToString("N").Substring(0, 8);

            // Passing null as the fixed URL text lets the save derive the URL from the vendor id
            // and the hyphenated name; with id 57 it starts "/57-catalogue-".
            Vendor vendor = SaveVendor(productService, name + " Vendor", null);
            Assert.Equal(name + " Vendor", productService.GetVendor(vendor.Id).Name);
            Assert.StartsWith("/" + vendor.Id + "-catalogue-", ServiceFactory.CreateService<SiteService>().GetFixedUrl(ContentType.Vendor, vendor.Id).Url);

            var child = new Product { SiteId = 1, Name = name + " Child", CatalogNumber = "C-1", Enabled = true };
            var parent = new Product { SiteId = 1, Name = name + " Parent", CatalogNumber = "P-1", Enabled = true };
            // The child is saved first so that its Id exists for the related-product link built
            // below.
            productService.SaveProduct(child);
            productService.SaveProduct(parent);

            var categories = new ProductCategoryInformationCollection
            {
                new ProductCategoryInformation { ProductCategory = new ProductCategory { CategoryId = 8001, Enabled = true } }
            };
            var vendorInformation = new ProductVendorInformation
            {
                ProductVendor = new ProductVendor { VendorId = vendor.Id, IsManufacturer = true, IsSeller = true, Enabled = true }
            };
            // The price, in currency 1, hangs on the vendor link rather than on the product
            // itself.
            vendorInformation.PriceInformations.Add(new ProductVendorPriceInformation { Price = new ProductVendorPrice { CurrencyId = 1, Price = 12.5m, Enabled = true } });
            var related = new ProductToProductInformationCollection
            {
                new ProductToProductInformation { ProductToProduct = new ProductToProduct { ProductId = child.Id, SortOrder = 1, Enabled = true } }
            };
            // The arguments are categories, specifications, vendors, a null, parameters, models
            // and related products, then an empty string, false and an empty id list; only the
            // categories, vendors and related products carry data here.
            productService.SaveProductInformation(parent, categories, new SpecificationInformationCollection(),
                new ProductVendorInformationCollection { vendorInformation }, null, new ProductParameterCollection(),
                new ModelInformationCollection(), related, string.Empty, false, new List<int>());

            Product stored = productService.GetProduct(parent.Id);
            Assert.Equal(name + " Parent", stored.Name);
            // HasRelated is expected to be set by the save because a related product was passed
            // in.
            Assert.True(stored.HasRelated);
            Assert.Contains(productService.GetProductsByCategoryId(8001), p => p.Id == parent.Id);
            // Reading the link from the child's side returns the parent, so the stored link knows
            // both ends.
            Assert.Equal(new[] { parent.Id }, productService.GetParentProducts(child.Id).Select(p => p.Id).ToArray());

            var citationService = ServiceFactory.CreateService<CitationService>();
            citationService.SaveCitation(new Citation
            {
                ProductId = parent.Id, Title = "A study", JournalName = "Journal", PublishedDate = new DateTime(2020, 5, 1),
                Doi = "10.1000/" + name, PubmedId = "8001", Authors = "A. Author", Enabled = true
            });
            Assert.Equal("A study", citationService.GetCitationsByProductId(parent.Id).Single().Title);
            // This look-up needs the product id, the DOI and the PubMed id to match; the DOI
            // contains the random name, so no other row shares it.
            Assert.Equal("Journal", citationService.GetCitationsByProductIdDoiPubMedId(parent.Id, "10.1000/" + name, "8001").JournalName);
        }

        [Fact]
        public void AVendorWhoseFixedUrlIsTakenIsNotSaved()
        {
            var productService = ServiceFactory.CreateService<ProductService>();
            string name = "vendor " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The first vendor gets a derived fixed URL, which the second save then reuses word
            // for word.
            Vendor first = SaveVendor(productService, name, null);

            var fixedUrl = ServiceFactory.CreateService<SiteService>().GetFixedUrl(ContentType.Vendor, first.Id);
            // The second vendor is given that URL text explicitly, so the save finds it already
            // taken and throws.
            var exception = Assert.Throws<ServiceException>(() => SaveVendor(productService, name + " again", fixedUrl.Url));
            Assert.Contains("already exist", exception.Message);
            // Checks that no vendor exists at the id after the first vendor's, as a sign that the
            // refused save wrote no vendor row.
            Assert.Null(productService.GetVendor(first.Id + 1));
        }

        /// <summary>
        /// Builds a vendor whose contact has one primary website and saves it with a fixed URL
        /// whose text is fixedUrlText, where null leaves the URL to the save. It returns the vendor
        /// object, which carries the Id the save gave it.
        /// </summary>
        private static Vendor SaveVendor(ProductService productService, string name, string fixedUrlText)
        {
            var vendor = new Vendor { SiteId = 1, Name = name, InternalName = name, KeyWords = "", Description = "", Enabled = true };
            var contact = new ContactInformation { Contact = new Contact { ContactEntityTypeId = ContactEntityType.Vendor, Enabled = true } };
            // The same Url object is referenced by the website entry and is also passed on its own
            // to SaveVendorInformation.
            var url = new Url { UrlName = "http://vendor.example/", UrlText = "vendor.example", UrlTypeId = UrlType.None, Enabled = true };
            contact.Websites.Add(new WebsiteInformation
            {
                Website = new Website { UrlDisplayName = "vendor.example", Enabled = true }, Url = url, ContactWebsite = new ContactWebsite { IsPrimary = true, Enabled = true }
            });
            var fixedUrl = new FixedUrl { SiteId = 1, Url = fixedUrlText, ContentType = ContentType.Vendor, IncludeInSitemap = true, Enabled = true };
            productService.SaveVendorInformation(vendor, new VendorParameterCollection(), contact, url, fixedUrl,
                new SpecificationInformationCollection(), true, false, string.Empty, string.Empty);
            return vendor;
        }
    }
}
