using System;
using System.Collections.Generic;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using Syncfusion.XlsIO;
using System.Web;
using System.IO;
using System.Reflection;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Class that implements service methods for Sponsored Product Bulk Update module.
    /// </summary>
    public class SponsoredProductBulkUpdateService : ServiceBase, ISponsoredProductBulkUpdateService
    {
        /// <summary>
        /// Header cells are written through ProductService so this sheet takes the same header
        /// styling as product exports.
        /// </summary>
        private ProductService _productService = ServiceFactory.CreateService<ProductService>();
        public const string FileSaveVirtualPath = "~/Platform/Excel/Temp";
        private const string ProductTemplateFileSavePath = "ProdcutTemplateExcelReport";
        private string productIdHeader = "Product Id";
        private string catalogNumberHeader = "Catalog Number";
        private string featuredStatusHeader = "Featured Status";
        private string searchRankHeader = "Search Rank";
        private string startDateHeader = "Start Date";
        private string endDateHeader = "End Date";
        private string summaryHeader = "Summary";


        #region GenericForProductTemplate

        /// <summary>
        /// Method that inserts the products details from product upload table
        /// </summary>
        /// <param name="productList">list of products</param>
        public void SponsoredProductBulkUpdateInsert(List<SponsoredProduct> productList)
        {
            DaoFactory.CreateDao<MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao>().SponsoredProductInsert(productList);
        }

        /// <summary>
        /// Method that lists the products of the specified file
        /// </summary>
        /// <param name="fileName">file/batch name to be searched</param>
        /// <returns></returns>
        public SponsoredProductCollection GetSponsoredProductListForFile(string fileName)
        {
            return DaoFactory.CreateDao<MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao>().GetSponsoredProductListForFile(fileName);
        }

        /// <summary>
        /// Method that pluckes all the display status from the uploaded file to the individual product table
        /// </summary>
        /// <param name="fileName">filename or batchname to be searched</param>
        public void AdditiveDataUpdate(string fileName)
        {
            // Order matters here: future statuses for the file are removed and conflicting ones
            // adjusted before the new statuses are inserted, so the inserts never collide with
            // rows this batch replaces. The featured promotion and demotion runs last, once the
            // inserted statuses exist.
            MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao productDao = DaoFactory.CreateDao<MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao>();
            productDao.RemoveFutureDisplayStatuses(fileName);
            productDao.UpdateConflictingDisplayStatuses(fileName);
            productDao.InsertDisplayStatuses(fileName);
            productDao.UpdatedFeaturedPromtionAndDemotion(fileName);
        }

        /// <summary>
        /// This method and the relevant DAO method is used when vendor does a complete data file upload.
        /// In this method all future display status of the vendor will be deleted.
        /// All current display status of the vendor will be closed.
        /// Then new display statuses will inserted based on uploaded data.
        /// </summary>
        /// <param name="fileName"></param>
        public void CompleteDataUpdate(string fileName, int vendorId)
        {
            // Full replacement works by vendor rather than by file: every future status of the
            // vendor is deleted and every current one closed, then only the uploaded rows are
            // inserted. Statuses missing from the file are therefore ended.
            MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao productDao = DaoFactory.CreateDao<MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao>();
            productDao.RemoveAllFutureDisplayStatuses(vendorId);
            productDao.CloseProductDisplayStatuses(vendorId);
            productDao.InsertDisplayStatuses(fileName);
            productDao.UpdatedFeaturedPromtionAndDemotion(fileName);
        }

        /// <summary>
        /// Method that populates the duplicated products (external) 
        /// </summary>
        /// <param name="fileName"></param>
        public void PopulateExternalDuplicates(string fileName)
        {
            DaoFactory.CreateDao<MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao>().PopulateExternalDuplicates(fileName);
        }

        /// <summary>
        /// Method that populates the ignored products 
        /// </summary>
        /// <param name="fileName"></param>
        public void PopulateIgnoredProducts(string fileName)
        {
            DaoFactory.CreateDao<MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao>().PopulateIgnoredProducts(fileName);
        }


        /// <summary>
        /// Method that creates excel sheet using sponsored product data
        /// </summary>
        /// <param name="collection">Collection of products to be added into excel file</param>
        /// <param name="excelFormat">Format of excel file that needs to be generated</param>
        /// <param name="fileName">Name of excel file that needs to be generated</param>
        public string CreateProductExcel(SponsoredProductCollection collection, ExcelFormat excelFormat, string fileName)
        {
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IWorkbook book = excelEngine.Excel.Workbooks.Create();
                book.Version = GetExcelVersion(excelFormat);
                IWorksheet worksheet = book.Worksheets[0];

                PopulateColumnHeaders(worksheet);

                // Row 1 holds the headers, so data starts at row 2. An empty collection produces a
                // headers-only workbook.
                int rowIndex = 2;
                foreach (SponsoredProduct product in collection)
                {
                    PopulateDataRows(worksheet, rowIndex, product);
                    rowIndex++;
                }
                // Exports always take the web path, so this method needs a live HTTP request. The
                // returned value is a physical path, despite the variable name.
                string virtualPath = EnsurePhysicalPath(fileName, excelFormat, false);
                try
                {
                    book.SaveAs(virtualPath);
                }
                catch (UnauthorizedAccessException)
                {
                    // Only permission failures are wrapped; other IO errors propagate unchanged.
                    throw new MelraDexException("User does not have permission to save excel files to  path : " + virtualPath);
                }
                return virtualPath;
            }
        }

        private string EnsurePhysicalPath(string fileName, ExcelFormat format, bool isSchedulerServiceCall)
        {
            string fileSavePath = string.Empty;
            if (!isSchedulerServiceCall)
            {
                // Web calls need HttpContext.Current; calling this from a background thread with
                // isSchedulerServiceCall false would fail here.
                fileSavePath = HttpContext.Current.Server.MapPath(FileSaveVirtualPath);
            }
            else
            {
                // Without a web request HttpContext.Current is null, so a scheduler call has to
                // resolve a folder beside the executing assembly rather than MapPath.
                fileSavePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ProductTemplateFileSavePath);
            }
            if (!Directory.Exists(fileSavePath))
            {
                try
                {
                    Directory.CreateDirectory(fileSavePath);
                }
                catch (UnauthorizedAccessException)
                {
                    throw new MelraDexException("User does not have permission to create the folder to store excel files. path : " + fileSavePath);
                }
            }
            // An unrecognised format adds no extension, so the file is saved under the bare name.
            fileName += GetFileExtension(format);
            // An ampersand in the name is replaced, so "A&B" with Xlsx becomes "A_B.xlsx". A file
            // that already exists at that path is overwritten by SaveAs.
            return Path.Combine(fileSavePath, fileName.Replace("&", "_"));
        }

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

        public void PopulateDataRows(IWorksheet worksheet, int row, SponsoredProduct product)
        {
            // Columns must stay in the same order as PopulateColumnHeaders, since both count from
            // column 1.
            int column = 1;
            //"Product Id", "Catalog Number", "Featured Status", "Search Rank","Start Date","End Date","Summary"
            worksheet.Range[row, column++].Value = product.ProductId.ToString();
            worksheet.Range[row, column++].Value = product.CatalogNumber;
            worksheet.Range[row, column++].Value = product.FeaturedStatus.ToString();
            worksheet.Range[row, column++].Value = product.SearchRank.ToString();
            // ToShortDateString uses the current thread culture, so exported dates vary with
            // server or request culture.
            worksheet.Range[row, column++].Value = product.StartDate.ToShortDateString();
            worksheet.Range[row, column++].Value = product.EndDate.ToShortDateString();
            // ProcessStatus fills the Summary column.
            worksheet.Range[row, column++].Value = product.ProcessStatus.ToString();
        }

        public void PopulateColumnHeaders(IWorksheet worksheet)
        {
            int column = 1;

            _productService.PopulateColumnHeader(worksheet, column++, productIdHeader);
            _productService.PopulateColumnHeader(worksheet, column++, catalogNumberHeader);
            _productService.PopulateColumnHeader(worksheet, column++, featuredStatusHeader);
            _productService.PopulateColumnHeader(worksheet, column++, searchRankHeader);
            _productService.PopulateColumnHeader(worksheet, column++, startDateHeader);
            _productService.PopulateColumnHeader(worksheet, column++, endDateHeader);
            _productService.PopulateColumnHeader(worksheet, column++, summaryHeader);
        }

        public ExcelVersion GetExcelVersion(ExcelFormat excelFormat)
        {
            // Anything other than Xlsx, including Xls, produces the 97-2003 binary format. This
            // must agree with GetFileExtension.
            ExcelVersion version = ExcelVersion.Excel97to2003;
            if (excelFormat == ExcelFormat.Xlsx)
            {
                version = ExcelVersion.Excel2007;
            }
            return version;
        }

        public void RemoveRecordsSpecificToFileName(string fileName)
        {
            DaoFactory.CreateDao<MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao>().RemoveRecordsSpecificToFileName(fileName);
        }

        /// <summary>
        /// Method that validates whether a particular catalog number belongs to the specifies vendor.
        /// </summary>
        /// <param name="vendorId"></param>
        /// <param name="catalogNumber"></param>
        /// <returns>vendor id</returns>
        public Int32 CheckCatalogNumberWithVendor(Int32 vendorId, string catalogNumber)
        {
            return DaoFactory.CreateDao<MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao>().CheckCatalogNumberWithVendor(vendorId, catalogNumber);
        }

        public SponsoredProductBulkUpdateSummery GetSponsoredBulkUpdateSummaryInfo(string name, Int32 vendorId)
        {
            return DaoFactory.CreateDao<MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao>().GetSponsoredBulkUpdateSummaryInfo(name, vendorId);
        }

        public void UpdateEmptyCatalogNumbers(string fileName)
        {
            DaoFactory.CreateDao<MelraDex.Core.Data.Dao.Interfaces.ISponsoredProductDao>().UpdateEmptyCatalogNumbers(fileName);
        }

        #endregion
    }
}
