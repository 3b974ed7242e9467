/*
 * Serves product, vendor, specification, model and completeness data, mostly by passing each
 * request to a DAO obtained from DaoFactory.CreateDao on every call, and builds or reads product
 * Excel workbooks. GetProductVendorsInformation groups product vendors by product and attaches
 * each one's vendor and price, reusing vendors already loaded through SearchVendor. The Excel
 * download methods pick products or report rows by vendor or category, filter products by enabled
 * state and hand them to PopulateProductExcel or PopulateProductExcelReport, returning the file
 * name those give back. SaveExcelProducts opens an uploaded workbook with Syncfusion XlsIO, checks
 * its first header cell and passes the sheet to UpdateProducts. GetProduct, GetProductName and
 * GetSpecification turn single cells into values, throwing MelraDexException with the row and
 * column when a cell cannot be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using NLog;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Elastic.Core;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.CompositeEntities;
using System.Web;
using System.Linq.Expressions;
using System.Text;

using MelraDex.Core.Web.Dto;
using MelraDex.Core.Web.Dto.TemplatesDownload;
using Syncfusion.XlsIO;

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        public ProductCollection GetProductsByCategoryIdVendorId(int categoryId, int vendorId, int siteId)
        {
            // Pure pass-through; the site id goes to the DAO as its third argument, after category
            // and vendor.
            return this.DaoFactory.CreateDao<IProductDao>().GetProductsByCategoryIdVendorId(categoryId, vendorId,siteId);
        }

        public ProductCollection GetAllRelatedProductsForOtherVendors(int categoryId, int productId, int manufacturerId, int startRowIndex, int endRowIndex)
        {
            // The start and end row indexes give the page of results and are passed on unchanged.
            return this.DaoFactory.CreateDao<IProductDao>().GetAllRelatedProductsForOtherVendors(categoryId, productId, manufacturerId, startRowIndex, endRowIndex);
        }

        public ProductCollection GetProducts(string productIds, GeoLocation geoLocation)
        {
            // productIds is handed to the DAO as one string, in the same comma-separated form that
            // GetProductVendorsInformation builds for its price lookup.
            return this.DaoFactory.CreateDao<IProductDao>().GetProducts(productIds, geoLocation);
        }

        public ProductParameterCollection GetProductParameters(string productIds)
        {
            return this.DaoFactory.CreateDao<IProductParameterDao>().GetProductParameters(productIds);
        }

        /// <summary>
        /// Returns one ProductVendorsInformation per distinct ProductId among the product vendors
        /// found, each holding a ProductVendorInformation for every product vendor of that product.
        /// </summary>
        public ProductVendorsInformationCollection GetProductVendorsInformation(string productIds, GeoLocation location)
        {
            ProductVendorsInformationCollection productVendorsInformation = new ProductVendorsInformationCollection();

            IProductVendorDao productVendorDao = this.DaoFactory.CreateDao<IProductVendorDao>();
            IVendorDao vendorDao = this.DaoFactory.CreateDao<IVendorDao>();

            // All product vendors for the requested products are loaded in a single call, so
            // prices can then be fetched for all of them at once.
            ProductVendorCollection productVendors = productVendorDao.GetProductVendors(productIds);

            StringBuilder productVendorIdValues = new StringBuilder();

            // Builds a comma-separated id list; for product vendors with ids 5 and 9 the builder
            // holds "5,9," after this loop.
            foreach (ProductVendor productVendor in productVendors)
            {
                productVendorIdValues.Append(productVendor.Id + ",");
            }

            // Strips the trailing comma, so "5,9," becomes "5,9". When no product vendors were
            // found the builder is empty, nothing is removed and an empty string goes to the price
            // lookup.
            if (productVendorIdValues.ToString().Length > 0)
            {
                productVendorIdValues.Remove(productVendorIdValues.Length - 1, 1);
            }

            // One price query covers every product vendor; the loop below matches prices back by
            // ProductVendorId.
            ProductVendorPriceCollection prices = this.GetProductVendorPrices(productVendorIdValues.ToString(), location);

            // The grouping uses a linear search, so product vendors of the same product end up in
            // the same entry whatever order they arrive in. Entries appear in the order each
            // product is first met.
            foreach (ProductVendor productVendor in productVendors)
            {
                //check whether a product with vendors information already exists
                ProductVendorsInformation productVendorInformation = productVendorsInformation.FirstOrDefault(p => p.ProductId == productVendor.ProductId);

                if (productVendorInformation == null)
                {
                    productVendorInformation = new ProductVendorsInformation();
                    productVendorInformation.ProductId = productVendor.ProductId;

                    productVendorsInformation.Add(productVendorInformation);
                }

                ProductVendorInformation vendorInformation = new ProductVendorInformation();
                vendorInformation.ProductVendor = productVendor;
                // Checks the vendors already attached in earlier iterations before going to the
                // database, so a vendor that serves several products is loaded only once per call.
                Vendor vendor = this.SearchVendor(productVendorsInformation,productVendor.VendorId);
                if (vendor != null)
                {
                    vendorInformation.Vendor = vendor;
                }
                else
                {
                    // The vendor is loaded by id only when no earlier entry in this call already
                    // held it.
                    vendorInformation.Vendor = vendorDao.GetById(productVendor.VendorId);
                }

                // Only the first matching price is used, so at most one price information is added
                // per product vendor. A product vendor with no price gets an empty
                // PriceInformations list.
                ProductVendorPrice price = prices.FirstOrDefault(p => p.ProductVendorId == productVendor.Id);

                if (price != null)
                {
                    vendorInformation.PriceInformations.Add(new ProductVendorPriceInformation() { Price = price });
                }


                productVendorInformation.VendorInformation.Add(vendorInformation);
            }

            return productVendorsInformation;
        }

        /// <summary>
        /// Searches every product's vendor list in order and stops at the first vendor whose Id
        /// matches, returning null when no entry holds it yet.
        /// </summary>
        private Vendor SearchVendor(ProductVendorsInformationCollection productVendors,int vendorId)
        {
            Vendor vendor = null;
            Data.CompositeEntities.ProductVendorInformation pvInformation = null;
            foreach(ProductVendorsInformation productVendor in productVendors)
            {
                pvInformation = productVendor.VendorInformation.FirstOrDefault(p => p.Vendor.Id == vendorId);
                if (pvInformation != null)
                {
                    vendor = pvInformation.Vendor;
                    break;
                }
            }
            return vendor;
        }

        public VendorParameterCollection GetVendorParameters(string vendorIds)
        {
            return this.DaoFactory.CreateDao<IVendorParameterDao>().GetVendorParameters(vendorIds);
        }

        /// <summary>
        /// ids is passed as a string and siteId limits the search to one site.
        /// </summary>
        public SpecificationTypeCollection GetSpecificationTypesNotHavingIds(string ids, int siteId)
        {
            return this.DaoFactory.CreateDao<ISpecificationTypeDao>().GetSpecificationTypesNotHavingIds(ids, siteId);
        }

        /// <summary>
        /// Forwards every paging, sorting and vendor-filter argument unchanged to the DAO's
        /// GetProductsForCategory.
        /// </summary>
        public ProductCollection GetProducts(int categoryId, int? vendorId, int startIndex, int endIndex, string sortBy, GeoLocation location,string filterVendorIds,int sortBySpecificationTypeId,string sortOrderBy)
        {
            return this.DaoFactory.CreateDao<IProductDao>().GetProductsForCategory(categoryId, vendorId, startIndex, endIndex, sortBy, location,filterVendorIds,sortBySpecificationTypeId,sortOrderBy);
        }

        /// <summary>
        /// Both arguments are id lists in string form and are passed straight to the specification
        /// DAO.
        /// </summary>
        public SpecificationCollection GetSpecifications(string productIdValues, string specificationTypeIdValues)
        {
            ISpecificationDao specificationDao = this.DaoFactory.CreateDao<ISpecificationDao>();
            return specificationDao.GetSpecifications(productIdValues, specificationTypeIdValues);
        }

        /// <summary>
        /// True only when the product has a DisableAllActionProduct parameter whose value is
        /// exactly "1". A missing parameter, or any other value such as "0" or "true", gives false.
        /// </summary>
        public bool IsAllActionsDisableProduct(int productId)
        {
            bool allActionsDisable = false;
            ProductParameter productParameter = this.GetProductParameter(productId, ParameterType.DisableAllActionProduct);
            if (productParameter != null)
            {
                // The value is stored as a string, so it is compared with 1 formatted in the
                // invariant culture.
                if (productParameter.ParameterValue == 1.ToString(CultureInfo.InvariantCulture))
                {
                    allActionsDisable = true;
                }
            }
            return allActionsDisable;
        }

        public int GetVendorLiveProductCount(Vendor vendor)
        {
            IVendorDao vendorDao = this.DaoFactory.CreateDao<IVendorDao>();
            return vendorDao.GetVendorLiveProductCount(vendor);
        }

        /// <summary>
        /// Gets all OFFLINE products , count by site Id, vendor Id and category Id
        /// </summary>
        public int GetOfflineProductCountBySiteIdVendorIdCategoryId(int siteId, int vendorId, int categoryId)
        {
            IVendorDao vendorDao = this.DaoFactory.CreateDao<IVendorDao>();
            return vendorDao.GetOfflineProductCountBySiteIdVendorIdCategoryId(siteId, vendorId, categoryId);
        }

        /// <summary>
        /// Pairs each product-to-product row for the product with the Product named by that row's
        /// ProductId, in the order the DAO returns the rows.
        /// </summary>
        public ProductToProductInformationCollection GetProductToProductInformationByProductId(int productId)
        {
            IProductToProductDao productToProductDao = this.DaoFactory.CreateDao<IProductToProductDao>();
            ProductToProductCollection productToProducts = new ProductToProductCollection();
            // The empty collection created above is replaced by the DAO result.
            productToProducts = productToProductDao.GetProductToProductByProductId(productId);

            IProductDao productDao = this.DaoFactory.CreateDao<IProductDao>();

            ProductToProductInformationCollection productToProductsInformation = new ProductToProductInformationCollection();

            foreach (ProductToProduct productToProduct in productToProducts)
            {
                // Each relation costs one GetById call, so the number of queries grows with the
                // number of related rows.
                Product product = productDao.GetById(productToProduct.ProductId);
                ProductToProductInformation productToProductInformation =
                    new ProductToProductInformation();
                productToProductInformation.ProductToProduct = productToProduct;
                productToProductInformation.Product = product;
                productToProductsInformation.Add(productToProductInformation);
            }


            return productToProductsInformation;
        }

        public ProductToProductCollection GetProductToProductByProductId(int productId)
        {
            IProductToProductDao productToProductDao = this.DaoFactory.CreateDao<IProductToProductDao>();
            return productToProductDao.GetProductToProductByProductId(productId);
        }

        /// <summary>
        /// Collects model specifications for the product from enabled models only; the result lists
        /// each model's specifications in turn, in the order the models come back.
        /// </summary>
        public SpecificationCollection GetAllModelSpecificationByProductId(int productId)
        {
            IModelDao modelDao = this.DaoFactory.CreateDao<IModelDao>();
            ISpecificationDao specificationDao = this.DaoFactory.CreateDao<ISpecificationDao>();
            SpecificationCollection specifications = new SpecificationCollection();

            foreach (Model model in modelDao.GetModelsByProductId(productId).Where(x => x.Enabled == true))
            {
                ModelInformation modelInformation = new ModelInformation();
                modelInformation.Model = model;
                // Specifications are looked up per model with ContentType.Model and the model id,
                // one query for each enabled model.
                specifications.AddRange(specificationDao.GetSpecifications(ContentType.Model, model.Id));
            }

            return specifications;
        }

        public SpecificationCollection GetSpecificationsByContentTypeAndContentIds(ContentType contentType, string contentIds)
        {
            ISpecificationDao specificationDao = this.DaoFactory.CreateDao<ISpecificationDao>();

            return specificationDao.GetSpecificationsByContentTypeAndContentIds(contentType, contentIds);

        }

        public Model GetModel(int id)
        {
            return this.DaoFactory.CreateDao<IModelDao>().GetById(id);
        }

        public int GetModelMaxDisplayOrderByProductId(int productId)
        {
            IModelDao modelDao = this.DaoFactory.CreateDao<IModelDao>();
            return modelDao.GetModelMaxDisplayOrderByProductId(productId);
        }

        public int GetSpecificationDisplayOptions(bool showInVerticalMatrix, bool showInComparePage
            , bool showInProductDetail, bool showInVendorDetail)
        {
            // The display options are a bit mask: each true flag ORs in its own
            // SpecificationDisplayOption bit, and all false gives zero. Enabling the vertical
            // matrix and the compare page yields the two bits combined.
            int displayOptions = 0;

            if (showInVerticalMatrix) displayOptions = displayOptions | (int)SpecificationDisplayOption.ShowInVerticalMatrix;

            if (showInComparePage) displayOptions = displayOptions | (int)SpecificationDisplayOption.ShowInComparePage;

            if (showInProductDetail) displayOptions = displayOptions | (int)SpecificationDisplayOption.ShowInProductDetailPage;

            if (showInVendorDetail) displayOptions = displayOptions | (int)SpecificationDisplayOption.ShowInVendorDetailPage;


            return displayOptions;
        }


        /// <summary>
        /// Fetches at most batchSize products of the site, as the DAO method name gives it,
        /// unindexed ones.
        /// </summary>
        public ProductCollection GetUnindexedProducts(int siteId, int batchSize)
        {
            return this.DaoFactory.CreateDao<IProductDao>().GetUnindexedProducts(siteId, batchSize);
        }

        /// <summary>
        /// Same lookup as GetUnindexedProducts, but the window is set by start and end indexes
        /// instead of a batch size.
        /// </summary>
        public ProductCollection GetUnindexedProductsWithPaging(int siteId, int startIndex, int endIndex)
        {
            return this.DaoFactory.CreateDao<IProductDao>().GetUnindexedProductsWithPaging(siteId, startIndex, endIndex);
        }

        public ProductCollection GetRecentlyModifiedIndexedProducts(int siteId, int batchSize)
        {
            return this.DaoFactory.CreateDao<IProductDao>().GetRecentlyModifiedIndexedProducts(siteId, batchSize);
        }

        /// <summary>
        /// The completeness overloads below all create an empty collection or entity first and then
        /// replace it with whatever the DAO returns, so the value returned is always the DAO's.
        /// </summary>
        public ProductCompletenessCollection GetProductCompleteness(int siteId, ContentType contentType)
        {
            ProductCompletenessCollection prns = new ProductCompletenessCollection();


            prns = DaoFactory.CreateDao<IProductCompletenessDao>().GetProductCompleteness(siteId, contentType);
            return prns;
        }

        public ProductCompleteness GetProductCompleteness(int siteId, ContentType contentType, int contentPropertyId)
        {
            ProductCompleteness prns = new ProductCompleteness();


            prns = DaoFactory.CreateDao<IProductCompletenessDao>().GetProductCompleteness(siteId, contentType, contentPropertyId);
            return prns;
        }

        public ProductCompletenessCollection GetProductCompleteness(int siteId)
        {
            ProductCompletenessCollection prns = new ProductCompletenessCollection();


            prns = DaoFactory.CreateDao<IProductCompletenessDao>().GetProductCompleteness(siteId);
            return prns;
        }

        /// <summary>
        /// Removes the completeness rows of a whole site in one DAO call.
        /// </summary>
        public void DeleteProductCompletenessBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IProductCompletenessDao>().DeleteProductCompletenessBySiteId(siteId);
        }

        public ProductCompleteness GetProductCompletenessById(int id)
        {

            return DaoFactory.CreateDao<IProductCompletenessDao>().GetById(id);
        }

        public void SaveProductCompleteness(ProductCompleteness productCompleteness)
        {
            DaoFactory.CreateDao<IProductCompletenessDao>().Save(productCompleteness);
        }

        public void DeleteProductCompletenessById(int id)
        {
            DaoFactory.CreateDao<IProductCompletenessDao>().DeleteById(id);
        }

        public ProductCompletenessCollection GetProductCompleteness(int siteId, int pageSize, int pageIndex)
        {
            ProductCompletenessCollection prns = new ProductCompletenessCollection();


            prns = DaoFactory.CreateDao<IProductCompletenessDao>().GetProductCompleteness(siteId,pageSize,pageIndex);
            return prns;
        }

        public ProductCompletenessCollection GetProductCompleteness(int siteId, ContentType contentType, int pageSize, int pageIndex)
        {
            ProductCompletenessCollection prns = new ProductCompletenessCollection();


            prns = DaoFactory.CreateDao<IProductCompletenessDao>().GetProductCompleteness(siteId, contentType,pageSize,pageIndex);
            return prns;
        }

        /// <summary>
        /// contentType is nullable here and goes to the DAO as null when no content type was given.
        /// </summary>
        public ProductCompletenessCollection SearchProductCompleteness(int siteId, ContentType? contentType, string searchText,int pageSize, int pageIndex)
        {
            ProductCompletenessCollection prns = new ProductCompletenessCollection();


            prns = DaoFactory.CreateDao<IProductCompletenessDao>().SearchProductCompleteness(siteId,contentType,searchText, pageSize, pageIndex);
            return prns;
        }

        /// <summary>
        /// Goes to the product DAO, not the completeness DAO, with a start and end index for the
        /// range.
        /// </summary>
        public void UpdateProductCompleteness(int siteId, int startIndex, int endIndex)
        {
            DaoFactory.CreateDao<IProductDao>().UpdateProductCompleteness(siteId,startIndex,endIndex);
        }

        /// <summary>
        /// A product counts as localized when any of its four flag words shares a set bit with the
        /// matching country flag of the location. For example Flag1 = 6 and CountryFlag1 = 4 give 6
        /// &amp; 4 = 4, which is greater than zero, so the result is true.
        /// </summary>
        public bool IsLocalizedProduct(Product product, GeoLocation geoLocation)
        {
            if ((product.Flag1 & geoLocation .CountryFlag1) > 0 ||
                (product.Flag2 & geoLocation.CountryFlag2) > 0 ||
                (product.Flag3 & geoLocation.CountryFlag3) > 0 ||
                (product.Flag4 & geoLocation.CountryFlag4) > 0)
            {
                return true;
            }

            return false;
        }

        public ProductCollection GetProductsSearchResults(string productsIds, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds)
        {
            return this.DaoFactory.CreateDao<IProductDao>().GetProductsSearchResults(productsIds, startIndex,endIndex,sortBy, location,filterVendorIds);
        }
        /// <summary>
        /// Any ProductStatus other than Enabled or Disabled leaves every product of the vendor in
        /// the list.
        /// </summary>
        public string CreateProductExcelForVendor(ExcelDownloadInformation excelDownloadInformation)
        {
            string fileName = string.Empty;
            IEnumerable<Product> products = this.GetProductsByVendorId(excelDownloadInformation.ContentId);          

            if (excelDownloadInformation.ProductStatus == ProductStatus.Enabled)
            {
                // Where is deferred, so the filter runs only when PopulateProductExcel enumerates
                // the products.
                products = products.Where(product => product.Enabled);
            }
            else if (excelDownloadInformation.ProductStatus == ProductStatus.Disabled)
            {
                products = products.Where(product => !product.Enabled);
            }

            // Passes false and the class batch size ExcelProductBatchSize, where
            // SaveExcelFileToBeDownloaded passes true and a batch size supplied by its caller.
            fileName = this.PopulateProductExcel(products, excelDownloadInformation, false, ExcelProductBatchSize);


            return fileName;
        }
        /// <summary>
        /// Products are chosen by ContentType: Vendor loads the vendor's products and Category
        /// loads the category's, each limited by batchSize. The enabled filter is then applied the
        /// same way as in the other download methods.
        /// </summary>
        public string SaveExcelFileToBeDownloaded(ExcelDownloadInformation excelDownloadInformation,int batchSize)
        {
            string fileName = string.Empty;
            IEnumerable<Product> products = null;
            if (excelDownloadInformation.ContentType == ContentType.Vendor)
            {
                products = this.GetProductsByVendorId(excelDownloadInformation.ContentId,batchSize);
            }
            else if (excelDownloadInformation.ContentType == ContentType.Category)
            {
                products = this.GetProductsByCategoryId(excelDownloadInformation.ContentId,batchSize);
            }
           

            if (excelDownloadInformation.ProductStatus == ProductStatus.Enabled)
            {
                products = products.Where(product => product.Enabled);
            }
            else if (excelDownloadInformation.ProductStatus == ProductStatus.Disabled)
            {
                products = products.Where(product => !product.Enabled);
            }

            fileName = this.PopulateProductExcel(products, excelDownloadInformation, true,batchSize);


            return fileName;
        }

        /// <summary>
        /// Same as CreateProductExcelForVendor, but products are selected by the category id held
        /// in ContentId.
        /// </summary>
        public string CreateProductExcelForCategory(ExcelDownloadInformation excelDownloadInformation)
        {
            string fileName = string.Empty;
            IEnumerable<Product> products = this.GetProductsByCategoryId(excelDownloadInformation.ContentId);

            if (excelDownloadInformation.ProductStatus == ProductStatus.Enabled)
            {
                products = products.Where(product => product.Enabled);
            }
            else if (excelDownloadInformation.ProductStatus == ProductStatus.Disabled)
            {
                products = products.Where(product => !product.Enabled);
            }


            fileName = this.PopulateProductExcel(products, excelDownloadInformation, false, ExcelProductBatchSize);


            return fileName;
        }

        /// <summary>
        /// Report rows for a vendor are the categories the vendor appears in on the given site. The
        /// false flag matches the one the product Excel methods pass.
        /// </summary>
        public string CreateProductExcelReportForVendor(ExcelDownloadInformation excelDownloadInformation)
        {
            CategoryCollection categories = ServiceFactory.CreateService<CategoryService>().GetCategoriesByVendorId
                (excelDownloadInformation.ContentId, excelDownloadInformation.SiteId);

            return this.PopulateProductExcelReport(excelDownloadInformation, categories,false);
        }

        /// <summary>
        /// For a category the report is built from the vendors found in that category.
        /// </summary>
        public string CreateProductExcelReportForCategory(ExcelDownloadInformation excelDownloadInformation)
        {
            VendorCollection vendors = this.GetVendorsByCategoryId(excelDownloadInformation.ContentId);

            return this.PopulateProductExcelReport(excelDownloadInformation, vendors,false);
        }

        /// <summary>
        /// Combines the two report methods above, passing true instead of false. A ContentType
        /// other than Vendor or Category builds no report and returns the empty string.
        /// </summary>
        public string CreateProductExcelReport(ExcelDownloadInformation excelDownloadInformation)
        {
            string fileName = string.Empty;
            if (excelDownloadInformation.ContentType == ContentType.Vendor)
            {
                CategoryCollection categories = ServiceFactory.CreateService<CategoryService>().GetCategoriesByVendorId
                (excelDownloadInformation.ContentId, excelDownloadInformation.SiteId);

                fileName = this.PopulateProductExcelReport(excelDownloadInformation, categories,true);
            }
            else if (excelDownloadInformation.ContentType == ContentType.Category)
            {
                VendorCollection vendors = ServiceFactory.CreateService<ProductService>().GetVendorsByCategoryId(excelDownloadInformation.ContentId);
                fileName = this.PopulateProductExcelReport(excelDownloadInformation, vendors, true);
            }

            return fileName;

        }

        public void SaveExcelProducts(int contentId, string filePath, ContentType contentType,int siteId)
        {
            // Old files are removed before the upload is opened, so this cleanup runs even if the
            // workbook later fails the checks.
            this.DeleteOldFiles();

            string error = string.Empty;

            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                try
                {
                    IApplication application = excelEngine.Excel;
                    // ExcelOpenType.Automatic lets XlsIO work out the file format itself. Only the
                    // first worksheet is read.
                    IWorkbook workbook = application.Workbooks.Open(filePath, ExcelOpenType.Automatic);
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // XlsIO ranges are 1-based, so this is cell A1. The sheet is rejected unless
                    // that header matches ProductIdHeader exactly.
                    if (worksheet.Range[1, 1].Value != ProductService.ProductIdHeader)
                    {
                        error = "Excel sheet first column should be product id with the header text as Product Id";
                        throw new MelraDexException(error);
                    }

                    // Vendor content updates that vendor's products, and every other content type
                    // is treated as a category id.
                    if (contentType == ContentType.Vendor)
                    {
                        ProductCollection products = this.GetProductsByVendorId(contentId);
                        UpdateProducts(products, worksheet, siteId,contentType);
                    }
                    else
                    {
                        ProductCollection products = this.GetProductsByCategoryId(contentId);
                        UpdateProducts(products, worksheet,siteId, contentType);
                    }


                }
                catch (Exception error1)
                {
                    // Only messages from MelraDexException reach the user as written; any other
                    // failure, such as a workbook Syncfusion cannot read, is replaced by a generic
                    // formatting message. The original message is logged in both cases, and a
                    // MelraDexException is always rethrown.
                    if (error1.GetType().Name == typeof(MelraDexException).Name)
                    {
                        error = error1.Message;
                    }
                    else
                    {
                        error = "There are unsupported elements in the excel file. Please format them and upload again.";
                    }
                    Log.Error(error1.Message);
                    throw new MelraDexException(error);
                }
            }

        }

        /// <summary>
        /// Reads a product id cell. The text must parse as an int and match a product already in
        /// the given collection, so an id of a product outside that vendor or category is rejected
        /// as well.
        /// </summary>
        private Product GetProduct(ProductCollection products,
            int row, int column, string data)
        {
            int productId;
            bool isValidProductId = false;
            Product product = null;

            if (int.TryParse(data, out productId))
            {
                product = products.FirstOrDefault(p => p.Id == productId);
                if (product != null)
                {
                    isValidProductId = true;
                }
            }

            // For example, data "abc" in row 3 column 1 throws "Error in excel sheet row 3 column
            // 1. Not a valid product id : abc".
            if (!isValidProductId)
            {
                StringBuilder error = new StringBuilder();
                error.Append("Error in excel sheet row ");
                error.Append(row.ToString(CultureInfo.InvariantCulture));
                error.Append(" column ");
                error.Append(column.ToString(CultureInfo.InvariantCulture));
                error.Append(". Not a valid product id : ");
                error.Append(data);

                throw new MelraDexException(error.ToString());
            }

            return product;
        }

        /// <summary>
        /// Null or empty names throw with the row, column and product id. A name made only of
        /// spaces passes this check and is returned trimmed to an empty string.
        /// </summary>
        private string GetProductName(Product product,
            int row, int column, string data)
        {
            string value = data;

            if (string.IsNullOrEmpty(data))
            {
                StringBuilder error = new StringBuilder();
                error.Append("Error in excel sheet row ");
                error.Append(row.ToString(CultureInfo.InvariantCulture));
                error.Append(" column ");
                error.Append(column.ToString(CultureInfo.InvariantCulture));
                error.Append(". Product name empty for product with id : ");
                error.Append(product.Id);

                throw new MelraDexException(error.ToString());
            }

            value = data.Trim();
            return value;
        }

        /// <summary>
        /// Returns a Specification to save only when the cell changes something, and null
        /// otherwise. The spreadsheet column header, minus SpecificationHeaderColumnPrefix, names
        /// the specification type; a header made of that prefix followed by Weight looks up Weight.
        /// </summary>
        private Specification GetSpecification(Product product, int row, int column, string header, string data)
        {

            string specificationName = header.Replace(SpecificationHeaderColumnPrefix, string.Empty);
            SpecificationInformation specificationInformation =
                this.GetSpecificationInformation(product.SiteId,
                    ContentType.Product, product.Id, specificationName);

            Specification specification = null;

            // A header that matches no specification type for the product is ignored, and the
            // method returns null without validating the cell.
            if (specificationInformation.SpecificationType != null)
            {
                // Validation runs before the value is compared or assigned, so no specification is
                // changed when it fails.
                ValidateSpecification(specificationInformation.SpecificationType, data, row, column);
                if (specificationInformation.Specification != null)
                {
                    // An existing specification is returned only when its value differs. It is
                    // edited in place, and an empty cell replaces the stored value with the empty
                    // string.
                    if (specificationInformation.Specification.SpecificationValue != data)
                    {
                        specification = specificationInformation.Specification;
                        specification.SpecificationValue = data;
                    }
                }
                else
                {
                    // With no existing specification, an empty cell creates nothing. A non-empty
                    // one creates an enabled product specification shown in all four display
                    // places.
                    if (!string.IsNullOrEmpty(data))
                    {
                        specification = new Specification();
                        specification.ContentId = product.Id;
                        specification.SpecificationTypeId = specificationInformation.SpecificationType.Id;
                        specification.SpecificationValue = data;
                        specification.ContentType = ContentType.Product;
                        specification.Enabled = true;
                        specification.DisplayOptions = (int)SpecificationDisplayOption.ShowInVerticalMatrix |
                            (int)SpecificationDisplayOption.ShowInComparePage | (int)SpecificationDisplayOption.ShowInProductDetailPage | (int)SpecificationDisplayOption.ShowInVendorDetailPage;

                    }
                }

            }

            return specification;

        }

        /// <summary>
        /// Builds a new enabled product URL with its ProductUrl link and one content location. The
        /// Url itself gets only its type and enabled flag here.
        /// </summary>
        private ProductUrlInformation GetNewProductUrlInformation(Product product)
        {
            ProductUrlInformation productUrlInformation = new ProductUrlInformation();
            productUrlInformation.Url = new Data.Entities.Url();
            productUrlInformation.Url.UrlTypeId = UrlType.Product;
            productUrlInformation.Url.Enabled = true;
            productUrlInformation.ProductUrl = new ProductUrl();
            productUrlInformation.ProductUrl.ProductId = product.Id;
            productUrlInformation.ProductUrl.Enabled = true;
            // long.MaxValue sets every bit except the sign bit in each of the four country flag
            // words.
            productUrlInformation.ProductUrl.CountryFlag1 = long.MaxValue;
            productUrlInformation.ProductUrl.CountryFlag2 = long.MaxValue;
            productUrlInformation.ProductUrl.CountryFlag3 = long.MaxValue;
            productUrlInformation.ProductUrl.CountryFlag4 = long.MaxValue;

            // The only location added is the default region, fetched once on each call, and it is
            // queued in ModifiedLocations under the product's site.
            Region defaultRegion = DaoFactory.CreateDao<Data.Dao.Interfaces.IRegionDao>().GetDefaultRegion();

            ContentLocation contentLocation = new ContentLocation();
            contentLocation.SiteId = product.SiteId;
            contentLocation.LocationType = LocationType.Region;
            contentLocation.LocationId = defaultRegion.Id;
            contentLocation.ContentType = ContentType.ProductUrl;
            contentLocation.Enabled = true;
            productUrlInformation.ModifiedLocations.Add(contentLocation);

            return productUrlInformation;
        }
    }
}
