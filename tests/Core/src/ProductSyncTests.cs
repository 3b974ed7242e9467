/*
 * The first test saves a product with a category, a vendor and a price, and reads its sync data.
 * It then deletes those rows by SQL, adds an archive entry that asks for a disabled restore,
 * rebuilds a restore DTO from the sync data and saves it through the sync service. The restored
 * product must come back disabled with its category and price, the archive entry must be cleared,
 * and a second restore must be refused. The second test queues a production-push job, which brings
 * a reports task with it, then takes queued jobs until none remain and checks that the job was
 * among them and is now in progress.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dto.Sync.ProductSync;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Settings;
using MelraDex.Core.Services;
using MySqlConnector;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The stored-procedure side of product sync: a product's rows as the sync service reads them, and an archived
    /// product restored from them (seed: category 8001, vendor 1, currency 8001).
    /// </summary>
    [Collection("Category 8001")]
    public class ProductSyncTests
    {
        [Fact]
        public void AnArchivedProductIsRestoredFromItsSyncDataOnce()
        {
            MelraDex.Caching.Cache.Instance.Clear();
            var productService = ServiceFactory.CreateService<ProductService>();
            string name = "sync " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var product = new Product { SiteId = 1, Name = name, CatalogNumber = "SY-1", Enabled = true };
            productService.SaveProduct(product);
            var vendor = new ProductVendorInformation { ProductVendor = new ProductVendor { VendorId = 1, IsManufacturer = true, Enabled = true } };
            vendor.PriceInformations.Add(new ProductVendorPriceInformation { Price = new ProductVendorPrice { CurrencyId = 8001, Price = 12m, Enabled = true } });
            productService.SaveProductInformation(product,
                new ProductCategoryInformationCollection { new ProductCategoryInformation { ProductCategory = new ProductCategory { CategoryId = 8001, Enabled = true } } },
                new SpecificationInformationCollection(), new ProductVendorInformationCollection { vendor }, null, new ProductParameterCollection(),
                new ModelInformationCollection(), new ProductToProductInformationCollection(), string.Empty, false, new List<int>());

            // Read before the delete, the sync data becomes the only copy of the rows that the
            // restore below rebuilds.
            ProductSyncDto sync = productService.GetProductHierarchyForSyncService(product.Id);
            Assert.Equal(name, sync.ProductName);
            // The category name comes from seed category 8001.
            Assert.Equal("Benchtop centrifuges", sync.ProductToCategory.Single().CategoryName);
            Assert.Equal(1, sync.ProductToVendor.Single().VendorId);
            Assert.Equal(12m, sync.ProductToVendorToPrice.Single().Price);

            // archived: the product's rows are gone, its archive entry asks for a disabled restore
            MariaDb.Execute("DELETE FROM product_vendor_price WHERE product_to_vendor_id IN (SELECT id FROM product_to_vendor WHERE product_id = @productId);" +
                "DELETE FROM product_to_vendor WHERE product_id = @productId; DELETE FROM product_to_category WHERE product_id = @productId;" +
                "DELETE FROM product WHERE id = @productId;" +
                "INSERT INTO archived_product (product_id, site_id, vendor_id, product_name, restore_disabled) VALUES (@productId, 1, 1, 'archived', 1)", new MySqlParameter("@productId", product.Id));
            // The cache is cleared so that GetProduct cannot return the product still cached from
            // the reads above.
            MelraDex.Caching.Cache.Instance.Clear();
            Assert.Null(productService.GetProduct(product.Id));

            // The sync data holds a single price, which is copied into the restore with its
            // original ids.
            var price = sync.ProductToVendorToPrice.Single();
            // The restore passes the original product, vendor-link and price ids, so the restored
            // rows are expected to come back under the same ids; every section without data is
            // given as an empty array.
            var restore = new ProductRestoreEntityDto
            {
                Product = new Product { Id = sync.ProductId, SiteId = sync.SiteId, Name = sync.ProductName, CatalogNumber = sync.CatalogNumber, ShowInMatrix = true, ShowDetailPage = true },
                ProductToCategory = sync.ProductToCategory.Select(c => new ProductCategory { ProductId = (int)c.ProductId, CategoryId = (int)c.CategoryId, Enabled = c.Enabled }).ToList(),
                ProductToVendor = sync.ProductToVendor.Select(v => new ProductVendor { Id = (int)v.ProductToVendorId, ProductId = (int)v.ProductId, VendorId = (int)v.VendorId, IsManufacturer = v.IsManufacturer, Enabled = v.Enabled }).ToList(),
                ProductToVendorToPrice = new[] { new ProductVendorPrice { Id = (int)price.ProductVendorPriceId, ProductVendorId = (int)price.ProductToVendorId, CurrencyId = (int)price.CurrencyId, Price = price.Price, Enabled = true } },
                ProductDisplayStatus = new ProductDisplayStatus[0], ProductMultimediaItem = new ProductMultimediaItem[0],
                ProductMultimediaItemSetting = new ProductMultimediaItemSetting[0], ProductToUrl = new ProductUrl[0], ActionUrl = new ActionUrl[0],
                ContentToContent = new ContentToContent[0], ContentToContentSetting = new ContentToContentSetting[0]
            };
            var syncService = ServiceFactory.CreateService<ProductSyncService>();
            syncService.SaveProduct(restore);

            MelraDex.Caching.Cache.Instance.Clear();
            Product restored = productService.GetProduct(product.Id);
            Assert.Equal(name, restored.Name);
            Assert.False(restored.Enabled);
            Assert.Contains(productService.GetProductsByCategoryId(8001), p => p.Id == product.Id);
            Assert.Equal(12m, productService.GetProductVendorPrices(productService.GetProductVendorsByProductId(product.Id).Single().Id).Single().Price);
            // After the restore, the archive look-up is expected to return an object whose
            // ProductId is 0, not null; this is how the cleared archive entry shows here.
            Assert.Equal(0, ServiceFactory.CreateService<ArchivedProductService>().GetArchivedProductByProductId(product.Id).ProductId);

            // With the product row back in place, a second restore throws a plain Exception with
            // this exact message, so a restore succeeds only once.
            var exception = Assert.Throws<Exception>(() => syncService.SaveProduct(restore));
            Assert.Equal("Product Exists in the Product Table.", exception.Message);
        }

        [Fact]
        public void AQueuedProductionPushJobIsTakenOnceWithItsReportTask()
        {
            MelraDex.Caching.Cache.Instance.Clear();
            var rapidJobService = ServiceFactory.CreateService<RapidJobService>();
            var job = new RapidJob
            {
                VendorId = 1, SiteId = 1, Status = RapidStatus.Queue, State = RapidState.ProductionPush, DataFileName = "products.xlsx",
                RuleFile = "rules.xml", Emails = "data@acme.example", ErrorMessage = "", WarningMessage = "", Enabled = true
            };
            // The job and its task are added together; job.Id is used afterwards, so the call
            // writes the new id back into the object.
            rapidJobService.AddNewRapidJobWithTask(job);

            RapidTask task = rapidJobService.GetRapidTasksByRapidJobId(job.Id).Single();
            Assert.Equal(RapidTaskType.Reports, task.TaskType);
            Assert.Equal(RapidStatus.Queue, task.Status);

            var taken = new List<int>();
            // Drains the queue: each call hands out one queued production-push job marked
            // InProgress, and null ends the loop. Jobs queued by other tests may be taken too,
            // which is why the check uses Contains.
            for (RapidJob next = rapidJobService.ProcessQueuedRapidJobForProductionPush(); next != null; next = rapidJobService.ProcessQueuedRapidJobForProductionPush())
            {
                Assert.Equal(RapidStatus.InProgress, next.Status);
                taken.Add(next.Id);
            }
            Assert.Contains(job.Id, taken);
            // Reading after a cache clear shows that the InProgress status was stored, not only
            // set on the object that was returned.
            MelraDex.Caching.Cache.Instance.Clear();
            Assert.Equal(RapidStatus.InProgress, rapidJobService.GetRapidJob(job.Id).Status);
        }
    }
}
