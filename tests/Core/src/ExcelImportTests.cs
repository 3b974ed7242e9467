/*
 * Covers two ways products reach category 8001. The sheet test saves two products in the category,
 * writes workbooks of updates into the shared application's Excel folder, and has ProductService
 * read each one during an admin request; a sheet with an unknown id is rejected whole, with the
 * row and column in the message. The upload test stages two rows, one with vendor 1 and one with
 * an unknown vendor, then processes the batch: the first row becomes a product and leaves staging,
 * while the second stops the run and stays staged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using MelraDex.Core;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Products from Excel: a sheet that updates the products of a category (read through the XlsIO stand-in,
    /// during an admin request), and staged upload rows that become products (seed: category 8001, vendor 1).
    /// </summary>
    [Collection("Category 8001")]
    public class ExcelImportTests
    {
        /// <summary>
        /// Saves the product first so it has an Id, then links it to category 8001 with otherwise
        /// empty collections; the catalog number OLD is what the sheet later replaces.
        /// </summary>
        private static Product SaveProductInCategory(string name)
        {
            var productService = ServiceFactory.CreateService<ProductService>();
            var product = new Product { SiteId = 1, Name = name, CatalogNumber = "OLD", Enabled = true };
            productService.SaveProduct(product);
            var categories = new ProductCategoryInformationCollection
            {
                new ProductCategoryInformation { ProductCategory = new ProductCategory { CategoryId = 8001, Enabled = true } }
            };
            productService.SaveProductInformation(product, categories, new SpecificationInformationCollection(),
                new ProductVendorInformationCollection(), null, new ProductParameterCollection(), new ModelInformationCollection(),
                new ProductToProductInformationCollection(), string.Empty, false, new List<int>());
            return product;
        }

        /// <summary>
        /// Row 1 holds the three headers and data row n goes to sheet row n + 1, so the second row
        /// passed lands on row 3.
        /// </summary>
        private static string WriteSheet(params object[][] rows)
        {
            // Written under the folder of the application that reads it.
            string path = Path.Combine(AspNetApplication.ExcelFolder, "products-" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.AddWorksheet("Products");
                sheet.Cell(1, 1).Value = "Product Id";
                sheet.Cell(1, 2).Value = "Product Name";
                sheet.Cell(1, 3).Value = "Catalog Number";
                for (int row = 0; row < rows.Length; row++)
                {
                    for (int column = 0; column < rows[row].Length; column++)
                    {
                        sheet.Cell(row + 2, column + 1).Value = rows[row][column];
                    }
                }
                workbook.SaveAs(path);
            }
            return path;
        }

        private static string SaveExcelProducts(string path)
        {
            // The lambda captures nothing and gets the path as its argument, so it can run in the
            // application's domain; a MelraDexException comes back as its message, and success as
            // null.
            return AspNetApplication.Run(path, file =>
            {
                try
                {
                    ServiceFactory.CreateService<ProductService>().SaveExcelProducts(8001, file, ContentType.Category, 1);
                    return null;
                }
                catch (MelraDexException exception)
                {
                    return exception.Message;
                }
            });
        }

        [Fact]
        public void ASheetUpdatesTheCategorysProductsAndABadRowStopsItWithItsPosition()
        {
            // Cleared first so product reads do not reuse entries cached earlier.
            MelraDex.Caching.Cache.Instance.Clear();
            string name = "sheet " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Product first = SaveProductInCategory(name + " A");
            Product second = SaveProductInCategory(name + " B");
            var productService = ServiceFactory.CreateService<ProductService>();

            Assert.Null(SaveExcelProducts(WriteSheet(new object[] { first.Id, name + " A2", "A-2" }, new object[] { second.Id, name + " B2", "B-2" })));
            MelraDex.Caching.Cache.Instance.Clear();
            Assert.Equal(name + " A2", productService.GetProduct(first.Id).Name);
            Assert.Equal("B-2", productService.GetProduct(second.Id).CatalogNumber);

            string error = SaveExcelProducts(WriteSheet(new object[] { first.Id, name + " A3", "A-3" }, new object[] { 99999999, "Unknown", "U-1" }));
            // Row 3 column 1 is the Product Id cell of the second data row.
            Assert.Equal("Error in excel sheet row 3 column 1. Not a valid product id : 99999999", error);
            MelraDex.Caching.Cache.Instance.Clear();
            // The valid first row of the rejected sheet was not applied either: the name is still
            // A2.
            Assert.Equal(name + " A2", productService.GetProduct(first.Id).Name);
        }

        [Fact]
        public void UploadedRowsBecomeProductsUntilARowWithAnUnknownVendor()
        {
            MelraDex.Caching.Cache.Instance.Clear();
            var productService = ServiceFactory.CreateService<ProductService>();
            // A fresh batch id keeps this run's staged rows apart from earlier runs.
            string batchId = Guid.NewGuid().ToString("N");
            string name = "upload " + batchId.Substring(0, 8);
            var rows = new UploadedProductInformationCollection();
            foreach (int vendorId in new[] { 1, 99999999 })
            {
                var row = new UploadedProductInformation
                {
                    UploadProduct = new UploadProduct
                    {
                        BatchId = batchId, SiteId = 1, VenderId = vendorId, ProductName = name + " " + vendorId, CatalogNumber = "UP-" + vendorId,
                        Price = 99.5m, ProductType = (int)ProductType.Product, IsTempParentProductId = true, FileName = "upload.xlsx", Enabled = true
                    }
                };
                row.UploadedProductCategories.Add(new UploadedProductCategory { CategoryId = 8001, Enabled = true });
                rows.Add(row);
            }
            productService.SaveUploadedProductInformation(rows);
            Assert.Equal(2, productService.GetUploadedProductByBatchId(batchId).Count);

            int processed = 0;
            // Vendor 99999999 is not in the seed, so processing throws when it reaches that row.
            var exception = Assert.Throws<ServiceException>(() => productService.SaveUploadedProductByBatchId(batchId, 1, out processed));
            Assert.Equal("Invalid Vendor Id Found !! Cannot Proceed, Please Correct the Uploaded Information", exception.Message);

            MelraDex.Caching.Cache.Instance.Clear();
            Product product = productService.GetProductsByCategoryId(8001).Single(p => p.Name == name + " 1");
            Assert.Equal("UP-1", product.CatalogNumber);
            // The row with vendor 1 became a product in category 8001 with its catalog number and
            // a single vendor link.
            Assert.Equal(1, productService.GetProductVendorsByProductId(product.Id).Single().VendorId);
            Assert.DoesNotContain(productService.GetProductsByCategoryId(8001), p => p.Name == name + " 99999999");
            // Only the failed row is still staged; the processed one left the batch.
            Assert.Equal(new[] { name + " 99999999" }, productService.GetUploadedProductByBatchId(batchId).Select(u => u.ProductName).ToArray());
        }
    }
}
