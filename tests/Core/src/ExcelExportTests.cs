/*
 * Saves one product in category 8001, then builds four Excel workbooks through the product, search
 * category and spider services and reads each one back with ClosedXML to check that given strings
 * appear on given sheets. The category report is built directly in the test process. The vendor
 * download, the search options export and the spider report each go through AspNetApplication.Run,
 * which calls the delegate with the one argument given and returns its result, here a workbook
 * path. Cells flattens a sheet's used cells to strings, so most checks ignore cell positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dto;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Web.Dto.TemplatesDownload;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Excel downloads and reports, read back with ClosedXML: a category's product report (as the scheduler makes
    /// it) and, during an admin request, a vendor's products, a search group's options and a spider report (seed:
    /// category 8001, vendor 1, search group 8001, request IP 8001).
    /// </summary>
    [Collection("Category 8001")]
    public class ExcelExportTests
    {
        /// <summary>
        /// Saves the product first, then attaches one link to category 8001, one manufacturer row
        /// for the vendor and one price of 10 in currency 8001. The other collections go in empty,
        /// with the null, the empty string and the false flag left as the service takes them. The
        /// catalog number is built from the vendor id, so vendor 1 gives "EX-1".
        /// </summary>
        private static Product SaveProduct(string name, int vendorId)
        {
            var productService = ServiceFactory.CreateService<ProductService>();
            var product = new Product { SiteId = 1, Name = name, CatalogNumber = "EX-" + vendorId, Enabled = true };
            productService.SaveProduct(product);
            var vendor = new ProductVendorInformation { ProductVendor = new ProductVendor { VendorId = vendorId, IsManufacturer = true, Enabled = true } };
            vendor.PriceInformations.Add(new ProductVendorPriceInformation { Price = new ProductVendorPrice { CurrencyId = 8001, Price = 10m, Enabled = true } });
            productService.SaveProductInformation(product,
                new ProductCategoryInformationCollection { new ProductCategoryInformation { ProductCategory = new ProductCategory { CategoryId = 8001, Enabled = true } } },
                new SpecificationInformationCollection(), new ProductVendorInformationCollection { vendor }, null, new ProductParameterCollection(),
                new ModelInformationCollection(), new ProductToProductInformationCollection(), string.Empty, false, new List<int>());
            return product;
        }

        /// <summary>
        /// The sheet number is 1-based. The result holds the text of each used cell in ClosedXML's
        /// enumeration order. The workbook is disposed before returning, so only the list outlives
        /// the call.
        /// </summary>
        private static List<string> Cells(string path, int sheet)
        {
            using (var workbook = new XLWorkbook(path))
            {
                return workbook.Worksheet(sheet).CellsUsed().Select(cell => cell.GetString()).ToList();
            }
        }

        [Fact]
        public void ReportsAndDownloadsHoldTheirRows()
        {
            // Cleared before saving, so that service reads below are not answered from entries
            // cached before this product existed.
            MelraDex.Caching.Cache.Instance.Clear();
            // The random eight-character suffix makes the name unique to this run, so the sheet 2
            // check can only match the row this test saved.
            string name = "export " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Product product = SaveProduct(name, 1);

            // The returned string is a file path, which both Cells and XLWorkbook open.
            string report = ServiceFactory.CreateService<ProductService>().CreateProductExcelReport(new ExcelDownloadInformation
            {
                ContentType = ContentType.Category, ContentId = 8001, SiteId = 1, UserId = 1, ExcelFormat = ExcelFormat.Xlsx, RequestedReport = "AllProducts"
            });
            Assert.Contains(Cells(report, 1), cell => cell.EndsWith(" by Ada Admin.", StringComparison.Ordinal));
            Assert.Contains(name, Cells(report, 2));
            // the summary: row 2 from column 12
            using (var workbook = new XLWorkbook(report))
            {
                Assert.Equal("Category:Benchtop centrifuges", workbook.Worksheet(1).Cell(2, 12).GetString());
            }

            // Vendor 1 is passed through Run. The file must lie under
            // AspNetApplication.ExcelFolder, and its first sheet must hold the new product's Id as
            // text.
            string download = AspNetApplication.Run(1, vendorId => ServiceFactory.CreateService<ProductService>().CreateProductExcelForVendor(
                new ExcelDownloadInformation { ContentType = ContentType.Vendor, ContentId = vendorId, SiteId = 1, UserId = 1, ExcelFormat = ExcelFormat.Xlsx, ProductStatus = ProductStatus.All }));
            Assert.StartsWith(AspNetApplication.ExcelFolder, download);
            Assert.Contains(product.Id.ToString(), Cells(download, 1));

            // the group's name holds a slash
            string options = AspNetApplication.Run(8001, groupId =>
            {
                // Search group 8001 is loaded and exported inside the same run. The two option
                // names checked come from the seed data.
                var searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
                return searchCategoryService.ExportSearchOptionsToExcel(searchCategoryService.GetSearchGroup(groupId), "ada", false);
            });
            Assert.Contains("Benchtop", Cells(options, 1));
            Assert.Contains("Floor", Cells(options, 1));

            // The spider report is fed a hand-built TrafficAnalysisDto: one request with a count
            // of 7 from the given IP, over one fixed URL with the agent "crawler". "Crawlers"
            // appears nowhere in this input, so that text must come from the report itself.
            string spiders = AspNetApplication.Run("10.8.0.1", ip => ServiceFactory.CreateService<SpiderManagementService>().CreateSpiderDetailExcelReport(
                new ExcelDownloadInformation { ExcelFormat = ExcelFormat.Xlsx },
                new TrafficAnalysisDto
                {
                    Requests = new[]
                    {
                        new RequestInformationDto
                        {
                            IPAddress = ip, Count = 7,
                            FixedUrlInfo = new Dictionary<string, RequestFixedUrlInformation>
                            {
                                { "/centrifuges/", new RequestFixedUrlInformation("/centrifuges/", "crawler", 1, DateTime.Now) { Count = 7 } }
                            }
                        }
                    }
                }));
            List<string> spiderCells = Cells(spiders, 1);
            Assert.Contains("10.8.0.1", spiderCells);
            Assert.Contains("Crawlers", spiderCells);
            Assert.Contains("/centrifuges/", spiderCells);
        }
    }
}
