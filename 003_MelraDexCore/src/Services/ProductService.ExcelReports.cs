/*
 * Builds Syncfusion XlsIO product workbooks and saves them to disk, returning the saved path. One
 * report covers a category with one section per vendor, the other covers a vendor with one section
 * per category. Both overloads of PopulateProductExcelReport follow the same steps: fill a summary
 * sheet, then for each group write a title row, product column headers, specification-type headers
 * and a price header, and pass each product to PopulateProduct, which returns the next row and
 * says whether the headers must be written again. The cell helpers share one layout rule: bold
 * headers with grey fills and 30-wide columns. PopulateActions picks one set of action columns for
 * an item, falling back from the item to its manufacturer, then a category, then the site.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Extensions;
using MelraDex.Core.Helpers;
using MelraDex.Core.Web.Dto;
using MelraDex.Core.Web.Dto.TemplatesDownload;
using Syncfusion.XlsIO;
#endregion

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        /// <summary>
        /// Writes the action columns for one item row. It uses the first level that has at least
        /// one action with ActionContent, in this order: the item, its manufacturer, a category,
        /// then the site. headerPrefix gets ProductActionHeaderPrefix only when the item's own
        /// actions are used, and CommonActionHeaderPrefix when a fallback level supplies them.
        /// </summary>
        private void PopulateActions(IWorksheet worksheet, int itemId, ContentType itemContentType,
           int row, Dictionary<string, int> actionTypes, ref int headerColumnIndex, int siteId,
           int parentContentId, ContentType parentContentType, Dictionary<string, int> clickThroughActionHeaders)
        {
            string headerPrefix = ActionHeaderPrefix;
            // Records which level supplied the actions and is passed to PopulateActionHeaderRow
            // for every action. It stays Product when the item's own actions are used, and also
            // when no fallback is chosen.
            ContentType parentActionContentType = ContentType.Product; ;
            ActionContentInformationCollection actionInformationCollection
                = _leadService.GetActionContentInformation(siteId, itemContentType, itemId);
            // A default Vendor is kept when the item is neither a Model nor a Product, so the
            // manufacturer lookup below then uses that object's Id.
            Vendor manufacturer = new Vendor();
            if (itemContentType == ContentType.Model)
            {
                // For a model, the manufacturer is found through the model's parent product.
                Model model = GetModel(itemId);
                manufacturer = GetManufacturer(model.ProductId);
            }
            else if (itemContentType == ContentType.Product)
            {
                manufacturer = GetManufacturer(itemId);
            }

            // The manufacturer's actions are fetched before the item's own set is checked, because
            // they are the first fallback.
            var manufacturerActionInfoCollection = _leadService.GetActionContentInformation(siteId, ContentType.Vendor,
                manufacturer.Id);

            // A set counts as empty when no entry has ActionContent, even if it holds entries. The
            // casts make these calls use the LINQ extensions on
            // IEnumerable<ActionContentInformation>.
            if (!((IEnumerable<ActionContentInformation>)actionInformationCollection).Any(a => a.ActionContent != null))
            {
                actionInformationCollection = manufacturerActionInfoCollection;

                if (
                    !((IEnumerable<ActionContentInformation>)actionInformationCollection).Any(
                        a => a.ActionContent != null))
                {

                    // With a category parent, only that category is tried, and only if it is among
                    // the item's categories. If it is not found, the manufacturer's empty set
                    // stays in place and parentActionContentType stays Product.
                    if (parentContentType == ContentType.Category)
                    {
                        Category category =
                            _categoryService.GetCategoriesByProductId(itemId).FirstOrDefault(c => c.Id == parentContentId);

                        if (category != null)
                        {
                            // Load component level (category) actions
                            // if neither has any actions.
                            actionInformationCollection = _leadService.GetActionContentInformation(siteId,
                                ContentType.Category, category.Id);

                            if (
                                !((IEnumerable<ActionContentInformation>)actionInformationCollection).Any(a => a.ActionContent != null))
                            {
                                actionInformationCollection = _leadService.GetActionContentInformation(
                                    siteId, ContentType.Site, siteId);
                                parentActionContentType = ContentType.Site;
                                headerPrefix += CommonActionHeaderPrefix;
                            }
                            else
                            {
                                parentActionContentType = ContentType.Category;
                                headerPrefix += CommonActionHeaderPrefix;
                            }
                        }
                    }
                    else
                    {
                        // Without a category parent, the item's categories are tried in order and
                        // the first one with action content wins.
                        var categoryCollection = _categoryService.GetCategoriesByProductId(itemId);

                        if (categoryCollection.Count > 0)
                        {
                            foreach (Category c in categoryCollection)
                            {
                                actionInformationCollection = _leadService
                                    .GetActionContentInformation(siteId, ContentType.Category, c.Id);

                                if (
                                    ((IEnumerable<ActionContentInformation>)actionInformationCollection).Where(
                                        a => a.ActionContent != null).Count() > 0)
                                {
                                    parentActionContentType = ContentType.Category;
                                    headerPrefix += CommonActionHeaderPrefix;

                                    break;
                                }
                            }
                        }

                        // This also covers a loop that ends without a match. In that case
                        // actionInformationCollection holds the last category's empty result, so
                        // the site-level actions replace it. With no categories, the
                        // manufacturer's empty set is replaced the same way.
                        if (((IEnumerable<ActionContentInformation>)actionInformationCollection)
                                .Where(a => a.ActionContent != null).Count() == 0)
                        {
                            actionInformationCollection = _leadService.GetActionContentInformation(siteId,
                                ContentType.Site, siteId);
                            parentActionContentType = ContentType.Site;
                            headerPrefix += CommonActionHeaderPrefix;
                        }
                    }
                }
                else
                {
                    parentActionContentType = ContentType.Vendor;
                    headerPrefix += CommonActionHeaderPrefix;
                }
            }
            else
            {
                headerPrefix += ProductActionHeaderPrefix;
            }

            // actionTypes and clickThroughActionHeaders are shared across rows.
            // PopulateActionHeaderRow returns the column for each action and can advance
            // headerColumnIndex through the ref, and the data cell is written in that returned
            // column.
            foreach (ActionContentInformation action in actionInformationCollection)
            {
                int columnHeaderIndex = PopulateActionHeaderRow(actionTypes, worksheet, action,
                    ref headerColumnIndex, parentActionContentType, clickThroughActionHeaders);

                PopulateActionDataRow(worksheet, itemContentType, itemId, action, row, columnHeaderIndex, clickThroughActionHeaders);
            }

        }

        /// <summary>
        /// Chooses the base folder, creates it if needed, and builds a timestamped file path. Web
        /// calls need a live HttpContext.Current to map FileSaveVirtualPath. Scheduler calls
        /// resolve ProductTemplateFileSavePath against the folder of the executing assembly.
        /// </summary>
        private string EnsurePhysicalPath(string fileNamePrefix, ExcelFormat format, bool isSchedulerServiceCall)
        {
            var directoryPath = string.Empty;
            if (!isSchedulerServiceCall)
            {
                directoryPath = HttpContext.Current.Server.MapPath(FileSaveVirtualPath);
            }
            else
            {
                var executingAssemblyLocation = Assembly.GetExecutingAssembly().Location;

                // Windows services need absolute paths in order to be able to resolve relative file paths.
                directoryPath = Path.Combine(Path.GetDirectoryName(executingAssemblyLocation), ProductTemplateFileSavePath);
            }

            // Create the directory if it doesn't exist.
            if (!Directory.Exists(directoryPath))
            {
                try
                {
                    Directory.CreateDirectory(directoryPath);
                }
                catch (UnauthorizedAccessException ex)
                {
                    // A permission failure while creating the folder is rethrown as
                    // MelraDexException with the path. Other IO exceptions pass through unchanged.
                    throw new MelraDexException("User does not have permission to create the folder to store excel files. path : " + directoryPath);
                }
            }

            // The local time is formatted on a 12-hour clock with AM/PM, down to the minute. Two
            // saves with the same prefix and format in the same minute therefore resolve to the
            // same path.
            string fileName = fileNamePrefix + DateTime.Now.ToString("dd_MM_yy_hh_mm_tt", CultureInfo.InvariantCulture)
                  + GetFileExtension(format);

            // The '&' replacement touches only the file name, never the directory part.
            return Path.Combine(directoryPath, fileName.Replace("&", "_"));
        }

        /// <summary>
        /// Any format other than Xls or Xlsx yields an empty extension.
        /// </summary>
        public string GetFileExtension(ExcelFormat format)
        {
            string fileExtension = string.Empty;
            switch (format)
            {
                case ExcelFormat.Xls:
                    fileExtension = ".xls";
                    break;
                case ExcelFormat.Xlsx:
                    fileExtension = ".xlsx";
                    break;
            }
            return fileExtension;
        }

        private void DeleteOldFiles()
        {
            // Works only on the web save folder, so it needs HttpContext.Current. A file is
            // removed when its creation date falls before today's local date, regardless of time
            // of day.
            foreach (string filePath in Directory.GetFiles(HttpContext.Current.Server.MapPath(FileSaveVirtualPath)))
            {
                FileInfo file = new FileInfo(filePath);
                if (file.CreationTime.Date < DateTime.Now.Date)
                {
                    file.Delete();
                }
            }
        }

        /// <summary>
        /// Category report: ContentId is a category id and each vendor in vendors gets its own
        /// section. Rows are tracked by hand in currentRowIndex. Columns start at 1, and every
        /// header and data cell is placed from that counter and the column indexes returned by the
        /// header helpers.
        /// </summary>
        private string PopulateProductExcelReport(ExcelDownloadInformation excelDownloadInformation,
            VendorCollection vendors, bool isSchedulerCall)
        {
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IWorkbook workbook = excelEngine.Excel.Workbooks.Create();
                workbook.Version = GetExcelVersion(excelDownloadInformation.ExcelFormat);
                // Assumes the new workbook has at least three sheets: sheet 0 holds the summary,
                // sheet 1 the details, and sheet 2 is removed further down. worksheetDetails keeps
                // its reference after that removal.
                var worksheetSummary = workbook.Worksheets[0];
                var worksheetDetails = workbook.Worksheets[1];
                // Counts vendors skipped in the live report. When it equals vendors.Count, a
                // single "no live products" row is written instead.
                int nullDataRow = 0;
                int currentRowIndex = 1;
                int currentColumnIndex = 1;
                string reportTitle = string.Empty;
                int allProductCount = 0;
                int modelCount = 0;
                bool isLiveProductsOnly = false;
                var category = _categoryService.GetCategory(excelDownloadInformation.ContentId);
                var excelUtility = new ExcelUtility();
                var site = _siteService.GetSite(excelDownloadInformation.SiteId);
                var user = _userService.GetUser(excelDownloadInformation.UserId);

                // If RequestedReport matches neither key, the title stays empty and both counts
                // stay 0. Vendors are then never skipped and no status columns are written.
                if (excelDownloadInformation.RequestedReport == AllProductsReportKey)
                {
                    reportTitle = AllProductsReportFilterTitle;
                    allProductCount = GetProductCountByCategoryId(true, excelDownloadInformation.ContentId);
                    modelCount = GetCategoryModelCount(true, excelDownloadInformation.ContentId, site.Id);
                    workbook.Worksheets[1].Name = AllProductsReportTitle;
                }
                else if (excelDownloadInformation.RequestedReport == LiveProductsReportKey)
                {
                    reportTitle = LiveProductsReportTitle;
                    allProductCount = GetProductCountByCategoryId(false, excelDownloadInformation.ContentId);
                    modelCount = GetCategoryModelCount(false, excelDownloadInformation.ContentId, site.Id);
                    workbook.Worksheets[1].Name = LiveProductsReportTitle;
                    isLiveProductsOnly = true;
                }

                excelUtility.RenderSummaryHeader(worksheetSummary, site.Name, DateTime.Now, string.Format("{0} {1}", user.FirstName, user.LastName), reportTitle);
                PopulateReportSummery(worksheetSummary, allProductCount, modelCount, category.Name, ContentType.Category);
                workbook.Worksheets[2].Remove(); //remove un used sheet

                // Layout trace: the document header goes on row 1, the counter moves to 2, and the
                // pre-increment puts the category line on row 3, leaving row 2 blank.
                PopulateHeader(worksheetDetails, currentRowIndex++, currentColumnIndex,
                     ProductDocumentHeader, false);
                PopulateHeader(worksheetDetails, ++currentRowIndex, currentColumnIndex,
                     "Category:" + category.Name, false);
                // One CategoryService instance is shared by every PopulateProduct call in this
                // report.
                var categoryService = ServiceFactory.CreateService<CategoryService>();

                if (vendors.Count > 0)
                {
                    foreach (Vendor vendor in vendors)
                    {
                        var offlineProductCountBySiteId = GetOfflineProductCountBySiteIdVendorIdCategoryId(site.Id, vendor.Id, excelDownloadInformation.ContentId);
                        ProductCollection products = GetProductsByCategoryIdVendorId(excelDownloadInformation.ContentId,
                            vendor.Id, site.Id);

                        // In the live report a vendor is skipped when it is disabled or when all
                        // its products here are offline for the site. For example, 4 products with
                        // 4 offline means the vendor is skipped.
                        if (excelDownloadInformation.RequestedReport == LiveProductsReportKey
                                    && (!vendor.Enabled || products.Count == offlineProductCountBySiteId))
                        {
                            nullDataRow++;

                            continue;
                        }

                        // A blank row precedes each vendor block. After the category line on row
                        // 3, the first vendor title lands on row 5.
                        currentRowIndex++;
                        PopulateHeader(worksheetDetails, ++currentRowIndex, currentColumnIndex,
                            VendorNamePrefix + vendor.Name + " (ID-" + vendor.Id + ")", false);

                        if (excelDownloadInformation.RequestedReport == AllProductsReportKey)
                        {
                            string vendorStatus = ProductCategoryStatusPrefix + (vendor.Enabled ? "Enabled" : DisabledKey);
                            // The vendor's enabled/disabled status goes in the next column of the
                            // same title row.
                            PopulateHeader(worksheetDetails, currentRowIndex, currentColumnIndex + 1,
                           vendorStatus, false);
                        }

                        // PopulateProductColumnHeaders returns the first free column: 8 for the
                        // live report (7 headers) and 10 for the all-products report (9 headers).
                        int initialHeaderColumnIndex = PopulateProductColumnHeaders(worksheetDetails,
                            ++currentRowIndex, excelDownloadInformation.RequestedReport);
                        // Specification headers continue from that column and the price header
                        // follows the last of them. For example, an all-products report with 3
                        // spec types puts specs in columns 10–12 and price in 13.
                        var specificationTypes = PopulateSpecificationTypeColumnHeaders(worksheetDetails, initialHeaderColumnIndex, currentRowIndex, vendor.Id,
                            excelDownloadInformation.ContentId, site.Id, isLiveProductsOnly);
                        PopulateHeader(worksheetDetails, currentRowIndex,
                            initialHeaderColumnIndex + specificationTypes.Count,
                            PriceHeader, true);
                        // Set by PopulateProduct through its out parameter. When true, the full
                        // header row is written again after a blank row, with freshly loaded spec
                        // types, before the next product.
                        bool isColumnHeaderChanged = false;

                        foreach (var product in products)
                        {
                            if (isColumnHeaderChanged)
                            {
                                currentRowIndex++;
                                initialHeaderColumnIndex = PopulateProductColumnHeaders(worksheetDetails,
                                    ++currentRowIndex, excelDownloadInformation.RequestedReport);
                                specificationTypes = PopulateSpecificationTypeColumnHeaders(worksheetDetails, initialHeaderColumnIndex, currentRowIndex, vendor.Id,
                                    excelDownloadInformation.ContentId, site.Id, isLiveProductsOnly);
                                PopulateHeader(worksheetDetails, currentRowIndex, initialHeaderColumnIndex + specificationTypes.Count, PriceHeader, true);
                            }

                            // PopulateProduct returns the row to continue from. ContentType.Vendor
                            // tells it the products are grouped by vendor.
                            currentRowIndex = PopulateProduct(specificationTypes, product, category, vendor, initialHeaderColumnIndex, currentRowIndex, worksheetDetails, excelDownloadInformation.RequestedReport, categoryService, out isColumnHeaderChanged, ContentType.Vendor);
                        }
                    }

                    // Reached only when every vendor was skipped, which can happen only in the
                    // live report.
                    if (vendors.Count == nullDataRow)
                    {
                        string empty = "No live products available for this category.";
                        PopulateContentRow(worksheetDetails, currentColumnIndex, ++currentRowIndex, empty);
                    }
                }
                else
                {
                    string empty = "No products available for this category.";
                    PopulateContentRow(worksheetDetails, currentColumnIndex, ++currentRowIndex, empty);
                }

                // Spaces in the formatted category name become underscores before the report-kind
                // prefix is appended.
                var categoryName = StringHelper.FormatContentName(category.Name).Replace(" ", "_");
                var fileNamePrefix = string.Empty;
                if (excelDownloadInformation.RequestedReport == LiveProductsReportKey)
                {
                    fileNamePrefix = categoryName + VendorLiveProductReportFilePrefix;
                }
                else
                {
                    fileNamePrefix = categoryName + VendorAllProductReportFilePrefix;
                }
                var absolutePath = EnsurePhysicalPath(fileNamePrefix, excelDownloadInformation.ExcelFormat, isSchedulerCall);

                // Only permission errors on save are rethrown as MelraDexException. The
                // ExcelEngine is disposed when the using block exits, including on the return
                // path.
                try
                {
                    workbook.SaveAs(absolutePath);
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new MelraDexException("User does not have permission to save excel files to  path : " + absolutePath);

                }

                return absolutePath;
            }
        }

        /// <summary>
        /// true counts all models for the category and site; false calls the DAO method for enabled
        /// models only.
        /// </summary>
        private int GetCategoryModelCount(bool isAllProductReport, int categoryId, int siteId)
        {
            var categoryDao = DaoFactory.CreateDao<ICategoryDao>();

            return isAllProductReport
                ? categoryDao.GetCategoryModelCount(siteId, categoryId)
                : categoryDao.GetEnableCategoryModelCount(siteId, categoryId);
        }

        /// <summary>
        /// Vendor report: mirrors the category overload with the roles swapped. ContentId is a
        /// vendor id and each category gets its own section. Status, skip rules and row layout
        /// follow the same pattern, applied to categories.
        /// </summary>
        private string PopulateProductExcelReport(ExcelDownloadInformation excelDownloadInformation,
            CategoryCollection categories, bool isSchedulerCall)
        {
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IWorkbook workbook = excelEngine.Excel.Workbooks.Create();
                workbook.Version = GetExcelVersion(excelDownloadInformation.ExcelFormat);
                var worksheetSummary = workbook.Worksheets[0];
                var worksheetDetails = workbook.Worksheets[1];
                int currentRowIndex = 1;
                int currentColumnIndex = 1;
                int nullDataRow = 0;
                string reportTitle = string.Empty;
                int allProductCount = 0;
                int modelCount = 0;
                bool isLiveProductsOnly = false;

                var excelUtility = new ExcelUtility();
                var user = _userService.GetUser(excelDownloadInformation.UserId);
                var site = _siteService.GetSite(excelDownloadInformation.SiteId);
                // Here ContentId is read as a vendor id, whereas the category overload reads it as
                // a category id.
                var vendor = GetVendor(excelDownloadInformation.ContentId);

                if (excelDownloadInformation.RequestedReport == AllProductsReportKey)
                {
                    reportTitle = AllProductsReportTitle;
                    allProductCount = GetProductCounts(true, vendor);
                    // The model count is keyed by the vendor id (ContentId) and the site.
                    modelCount = GetModelCount(true, excelDownloadInformation.ContentId, excelDownloadInformation.SiteId);
                    workbook.Worksheets[1].Name = AllProductsReportTitle;
                }
                else if (excelDownloadInformation.RequestedReport == LiveProductsReportKey)
                {
                    reportTitle = LiveProductsReportTitle;
                    allProductCount = GetProductCounts(false, vendor);
                    modelCount = GetModelCount(false, excelDownloadInformation.ContentId, excelDownloadInformation.SiteId);
                    workbook.Worksheets[1].Name = LiveProductsReportTitle;
                    isLiveProductsOnly = true;
                }

                excelUtility.RenderSummaryHeader(worksheetSummary, site.Name, DateTime.Now, string.Format("{0} {1}", user.FirstName, user.LastName), reportTitle);
                // ContentType.Vendor tells the summary that its name is a vendor's.
                PopulateReportSummery(worksheetSummary, allProductCount, modelCount, vendor.Name, ContentType.Vendor);
                workbook.Worksheets[2].Remove(); //remove un used sheet

                PopulateHeader(worksheetDetails, currentRowIndex++, currentColumnIndex,
                    ProductDocumentHeader, false);
                PopulateHeader(worksheetDetails, ++currentRowIndex, currentColumnIndex,
                    VendorNamePrefix + vendor.Name, false);
                var categoryService = ServiceFactory.CreateService<CategoryService>();

                if (categories.Count > 0)
                {
                    foreach (Category category in categories)
                    {
                        // Arguments are site id, vendor id (ContentId), then category id, matching
                        // the method name.
                        var offlineProductCountBySiteId = GetOfflineProductCountBySiteIdVendorIdCategoryId(excelDownloadInformation.SiteId, excelDownloadInformation.ContentId, category.Id);
                        ProductCollection products = GetProductsByCategoryIdVendorId(category.Id,
                           excelDownloadInformation.ContentId, excelDownloadInformation.SiteId);

                        // In the live report a category is skipped when it is disabled or when all
                        // of this vendor's products in it are offline.
                        if (excelDownloadInformation.RequestedReport == LiveProductsReportKey
                                    && (!category.Enabled || products.Count == offlineProductCountBySiteId))
                        {
                            nullDataRow++;

                            continue;
                        }

                        currentRowIndex++;
                        PopulateHeader(worksheetDetails, ++currentRowIndex, currentColumnIndex,
                                   "Category:" + category.Name + " (ID-" + category.Id + ")", false);

                        if (excelDownloadInformation.RequestedReport == AllProductsReportKey)
                        {
                            string categoryStatus = ProductCategoryStatusPrefix + (category.Enabled ? "Enabled" : DisabledKey);
                            PopulateHeader(worksheetDetails, currentRowIndex, currentColumnIndex + 1,
                           categoryStatus, false);
                        }

                        int initialHeaderColumnIndex = PopulateProductColumnHeaders(worksheetDetails,
                            ++currentRowIndex, excelDownloadInformation.RequestedReport);
                        // Spec types are selected by vendor id (ContentId) and this section's
                        // category id.
                        var specificationTypes = PopulateSpecificationTypeColumnHeaders(worksheetDetails, initialHeaderColumnIndex, currentRowIndex, excelDownloadInformation.ContentId, category.Id,
                            excelDownloadInformation.SiteId, isLiveProductsOnly);
                        PopulateHeader(worksheetDetails, currentRowIndex, initialHeaderColumnIndex + specificationTypes.Count, PriceHeader, true);
                        bool isColumnHeaderChanged = false;

                        foreach (var product in products)
                        {
                            if (isColumnHeaderChanged)
                            {
                                currentRowIndex++;
                                initialHeaderColumnIndex = PopulateProductColumnHeaders(worksheetDetails,
                                    ++currentRowIndex, excelDownloadInformation.RequestedReport);
                                specificationTypes = PopulateSpecificationTypeColumnHeaders(worksheetDetails, initialHeaderColumnIndex, currentRowIndex, excelDownloadInformation.ContentId, category.Id,
                                    excelDownloadInformation.SiteId, isLiveProductsOnly);
                                PopulateHeader(worksheetDetails, currentRowIndex, initialHeaderColumnIndex + specificationTypes.Count, PriceHeader, true);
                            }

                            // ContentType.Category tells PopulateProduct that this report groups
                            // products by category.
                            currentRowIndex = PopulateProduct(specificationTypes, product, category, vendor, initialHeaderColumnIndex, currentRowIndex, worksheetDetails, excelDownloadInformation.RequestedReport, categoryService, out isColumnHeaderChanged, ContentType.Category);
                        }
                    }

                    // Reached only when every category was skipped, which can happen only in the
                    // live report.
                    if (categories.Count == nullDataRow)
                    {
                        string empty = "No live products available for this vendor.";
                        PopulateContentRow(worksheetDetails, currentColumnIndex, ++currentRowIndex, empty);
                    }
                }
                else
                {
                    string empty = "No products available for this vendor.";
                    PopulateContentRow(worksheetDetails, currentColumnIndex, ++currentRowIndex, empty);
                }

                var vendorName = StringHelper.FormatContentName(vendor.Name).Replace(" ", "_");
                string fileNamePrefix;

                if (excelDownloadInformation.RequestedReport == LiveProductsReportKey)
                {
                    // Example: vendor 42 with formatted name "Blue Pumps" gives "42_Blue_Pumps_"
                    // followed by VendorLiveProductReportFilePrefix.
                    fileNamePrefix = vendor.Id.ToString(CultureInfo.InvariantCulture) + "_" + vendorName + "_" + VendorLiveProductReportFilePrefix;
                }
                else
                {
                    fileNamePrefix = vendor.Id.ToString(CultureInfo.InvariantCulture) + "_" + vendorName + "_" + VendorAllProductReportFilePrefix;
                }

                var absolutePath = EnsurePhysicalPath(fileNamePrefix, excelDownloadInformation.ExcelFormat, isSchedulerCall);

                try
                {
                    workbook.SaveAs(absolutePath);
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new MelraDexException("User does not have permission to save excel files to  path : " + absolutePath);
                }

                return absolutePath;
            }
        }

        /// <summary>
        /// Worksheet.Columns is indexed from zero while Range takes one-based column numbers, hence
        /// column - 1 for the same column. Headers in product tables (isProductHeader) also get a
        /// 40% grey fill; title rows stay unfilled.
        /// </summary>
        private void PopulateHeader(IWorksheet worksheet, int row, int column,
            string header, bool isProductHeader)
        {
            worksheet.Range[row, column].Value = header;
            worksheet.Range[row, column].CellStyle.Font.Bold = true;
            worksheet.Columns[column - 1].ColumnWidth = 30;
            if (isProductHeader)
            {
                worksheet.Range[row, column].CellStyle.ColorIndex = ExcelKnownColors.Grey_40_percent;
            }
        }

        /// <summary>
        /// Same as PopulateHeader, but the cell always gets the lighter 25% grey fill that marks
        /// model headers.
        /// </summary>
        private void PopulateModelHeader(IWorksheet worksheet, int row, int column,
            string header)
        {
            worksheet.Range[row, column].Value = header;
            worksheet.Range[row, column].CellStyle.Font.Bold = true;
            worksheet.Columns[column - 1].ColumnWidth = 30;
            worksheet.Range[row, column].CellStyle.ColorIndex = ExcelKnownColors.Grey_25_percent;
        }

        /// <summary>
        /// Writes the product headers in a fixed order starting at column 1 and returns the next
        /// free column. Data rows must use the same order.
        /// </summary>
        private int PopulateProductColumnHeaders(IWorksheet worksheet, int row, string requestedReport)
        {
            int columnHeaderIndex = 1;
            PopulateHeader(worksheet, row, columnHeaderIndex++, ProductIdHeader, true);
            PopulateHeader(worksheet, row, columnHeaderIndex++, ProductTypeHeader, true);
            PopulateHeader(worksheet, row, columnHeaderIndex++, ProductNameHeader, true);
            PopulateHeader(worksheet, row, columnHeaderIndex++, CatalogNumberHeader, true);
            PopulateHeader(worksheet, row, columnHeaderIndex++, UrlNameHeader, true);
            PopulateHeader(worksheet, row, columnHeaderIndex++, UrlHeader, true);
            PopulateHeader(worksheet, row, columnHeaderIndex++, DateAddedHeader, true);

            if (requestedReport == AllProductsReportKey)
            {
                PopulateHeader(worksheet, row, columnHeaderIndex++,
                      ProductStatusHeader, true);
                PopulateHeader(worksheet, row, columnHeaderIndex++,
                      ProductToCategoryLinkStatusHeader, true);
            }

            return columnHeaderIndex;
        }

        /// <summary>
        /// Model headers: four fixed columns plus a status column in the all-products report, so it
        /// returns 5 or 6.
        /// </summary>
        private int PopulateModelColumnHeaders(IWorksheet worksheet, int row, string requestedReport)
        {
            int columnHeaderIndex = 1;
            PopulateModelHeader(worksheet, row, columnHeaderIndex++, ModelIdHeader);
            PopulateModelHeader(worksheet, row, columnHeaderIndex++, ModelNameHeader);
            PopulateModelHeader(worksheet, row, columnHeaderIndex++, CatalogNumberHeader);
            PopulateModelHeader(worksheet, row, columnHeaderIndex++, DateAddedHeader);

            if (requestedReport == AllProductsReportKey)
            {
                PopulateModelHeader(worksheet, row, columnHeaderIndex++,
                      ModelStatusHeader);
            }

            return columnHeaderIndex;
        }

        /// <summary>
        /// Loads the spec types for a vendor, category and site and writes one header per type from
        /// columnIndex onward. The collection is returned so callers can place spec values and the
        /// price in the same order. The local columnIndex changes are not passed back.
        /// </summary>
        private SpecificationTypeCollection PopulateSpecificationTypeColumnHeaders(IWorksheet worksheet,
            int columnIndex, int rowIndex, int vendorId, int categoryId, int siteId, bool liveProductsOnly)
        {
            SpecificationTypeCollection specificationTypes = GetSpecificationTypesByVendorIdCategoryId
                (vendorId, categoryId, siteId, liveProductsOnly);
            if (specificationTypes.Count > 0)
            {
                foreach (SpecificationType specificationType in specificationTypes)
                {
                    PopulateHeader(worksheet, rowIndex, columnIndex,
                        specificationType.SpecType, true);
                    columnIndex++;
                }
            }

            return specificationTypes;
        }

        /// <summary>
        /// Model counterpart: spec types come from the product's models for the site, with an
        /// optional live-only filter.
        /// </summary>
        private SpecificationTypeCollection PopulatModelSpecificationTypeColumnHeaders(IWorksheet worksheet,
          int columnIndex, int rowIndex, int productId, int siteId, bool isLiveOnly)
        {
            SpecificationTypeCollection specificationTypes = GetModelSpecificationTypesByProductId(productId, siteId, isLiveOnly);
            if (specificationTypes.Count > 0)
            {
                foreach (SpecificationType specificationType in specificationTypes)
                {
                    PopulateModelHeader(worksheet, rowIndex, columnIndex,
                        specificationType.SpecType);
                    columnIndex++;
                }
            }

            return specificationTypes;
        }

        /// <summary>
        /// A spec type with no value for this product leaves its cell blank but still advances the
        /// column, so later values stay under their own headers.
        /// </summary>
        private void PopulateProductSpecificationDataRow(int contentId, SpecificationTypeCollection specTypes, IWorksheet worksheet, int columnIndex, int rowIndex)
        {
            foreach (var specType in specTypes)
            {
                var specification = GetSpecification(ContentType.Product, contentId, specType.Id);

                if (specification != null)
                {
                    PopulateContentRow(worksheet, columnIndex, rowIndex, specification.SpecificationValue);
                    columnIndex++;
                }
                else
                {
                    columnIndex++;
                }
            }
        }

        /// <summary>
        /// Same alignment rule as the product version, but values are looked up for a model.
        /// </summary>
        private void PopulateModelSpecificationDataRow(int modelId, SpecificationTypeCollection specTypes, IWorksheet worksheet, int columnIndex, int rowIndex)
        {
            foreach (var specType in specTypes)
            {
                var specification = GetSpecification(ContentType.Model, modelId, specType.Id);

                if (specification != null)
                {
                    PopulateContentRow(worksheet, columnIndex, rowIndex, specification.SpecificationValue);
                    columnIndex++;
                }
                else
                {
                    columnIndex++;
                }
            }
        }

        /// <summary>
        /// content must not be null, because Regex.Replace throws on null input. Characters U+0000
        /// through U+001F, including tabs and line breaks, become spaces before trimming.
        /// </summary>
        private void PopulateContentRow(IWorksheet worksheet, int columnIndex, int rowIndex, string content)
        {
            content = System.Text.RegularExpressions.Regex.Replace(content, @"[\000-\x1F]", " ").Trim();

            // A leading '=' gets an apostrophe prefix so the cell is stored as text rather than as
            // a formula.
            if (!string.IsNullOrEmpty(content) && content[0] == '=')
            {
                content = "'" + content;
            }
            worksheet.Range[rowIndex, columnIndex].Value = content;
            worksheet.Range[rowIndex, columnIndex].HorizontalAlignment = ExcelHAlign.HAlignLeft;
            worksheet.Columns[columnIndex - 1].ColumnWidth = 30;
        }

        /// <summary>
        /// Spec values start at currentColumnIndex and the price goes at currentColumnIndex +
        /// specTypes.Count, matching the header layout. For example, 3 spec types from column 10
        /// puts the price in column 13.
        /// </summary>
        private void PopulateSpecificationAndPriceDataRow(SpecificationTypeCollection specTypes, int productId,
            int vendorId, int currentColumnIndex, int rowIndex, IWorksheet worksheet)
        {
            if (specTypes.Count > 0)
            {
                PopulateProductSpecificationDataRow(productId, specTypes, worksheet, currentColumnIndex, rowIndex);
            }

            var productVendor = GetProductVendor(productId, vendorId);
            var productVendorPrice = GetProductVendorPrices(productVendor.Id);
            if (productVendorPrice.Count > 0)
            {
                string price = string.Empty;
                // A price is shown only when there is exactly one and it applies worldwide, with
                // two decimals in invariant culture (12.5 becomes "12.50"). Several prices, or one
                // limited to some countries, show "Customized". With no prices the cell is left
                // empty.
                if (productVendorPrice.Count == 1
                    && GeoLocation.IsWorld(productVendorPrice[0].CountryFlag1, productVendorPrice[0].CountryFlag2,
                    productVendorPrice[0].CountryFlag3, productVendorPrice[0].CountryFlag4))
                {
                    price = productVendorPrice[0].Price.ToString("0.00", CultureInfo.InvariantCulture);
                }
                else
                {
                    price = "Customized";
                }

                PopulateContentRow(worksheet, currentColumnIndex + specTypes.Count,
                rowIndex, price);
            }
        }
    }
}
