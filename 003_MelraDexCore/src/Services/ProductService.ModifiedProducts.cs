#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Web;
using NLog;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Extensions;
using MelraDex.Core.Helpers;
#endregion

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        public VendorCollection GetVendorsWithEnabledTabProfiles(string vendorIds)
        {
            VendorCollection tabbedVendors = new VendorCollection();
            foreach (Vendor vendor in GetVendorsByIds(vendorIds))
            {
                if (IsTabbedVendorProfileActive(vendor.Id))
                {
                    tabbedVendors.Add(vendor);
                }
            }
            return tabbedVendors;
        }

        /// <summary>
        /// Builds the heading text in the order name, catalog number, quantity, then " from " and
        /// the manufacturer's name. For example, name "Anti-CD3 Antibody", catalog number "AB-12",
        /// quantity "100 ug" and manufacturer "Biolabs" give "Anti-CD3 Antibody AB-12 100 ug from
        /// Biolabs".
        /// </summary>
        public string GetProductDetailHeaderContent(int productid, int categoryId)
        {
            // Returns an empty string when no product has this id, so callers always get a string
            // and never null.
            Product product = GetProduct(productid);
            StringBuilder productContent = new StringBuilder();
            if (product != null)
            {
                productContent.Append(product.Name);

                // Catalog number and quantity depend on category parameters, so they are only
                // considered when a category is given. A categoryId of zero or less yields just
                // the name plus the manufacturer.
                if (categoryId > 0)
                {
                    // need to handle catalog number and quantity
                    ICategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
                    if (!string.IsNullOrWhiteSpace(product.CatalogNumber))
                    {
                        CategoryParameter includeCatalogNumberInSeoTagsParameter = categoryService.GetCategoryParameter(categoryId, ParameterType.IncludeCatalogNumberInSeoTags);
                        if (includeCatalogNumberInSeoTagsParameter != null && !string.IsNullOrEmpty(includeCatalogNumberInSeoTagsParameter.ParameterValue))
                        {
                            // The parameter value is a comma-separated list of flags. Only an
                            // exact, case-sensitive "IncludeInHeadingTag" entry turns the catalog
                            // number on, and blanks around a comma stop the entry from matching.
                            var includeInHeadingTag = includeCatalogNumberInSeoTagsParameter.ParameterValue.Split(',').Any(x => (x == "IncludeInHeadingTag"));
                            // The catalog number is skipped when the name already contains it,
                            // ignoring case, so it never shows twice. A name "Kit ab-12" with
                            // catalog number "AB-12" stays "Kit ab-12".
                            if (includeInHeadingTag && (product.Name.IndexOf(product.CatalogNumber, StringComparison.InvariantCultureIgnoreCase) == -1))
                            {
                                productContent.AppendFormat(" {0}", product.CatalogNumber);
                            }
                        }
                        // else catalog number will not be added.
                    }

                    // The quantity setting is read separately from the catalog-number setting, so
                    // either one can be turned on by itself.
                    CategoryParameter includeQuantityInSeoTagsParameter = categoryService.GetCategoryParameter(categoryId, ParameterType.IncludeQuantityInSeoTags);
                    if (includeQuantityInSeoTagsParameter != null && !string.IsNullOrEmpty(includeQuantityInSeoTagsParameter.ParameterValue))
                    {
                        var includeInHeadingTag = includeQuantityInSeoTagsParameter.ParameterValue.Split(',').Any(x => (x == "IncludeInHeadingTag"));
                        if (includeInHeadingTag)
                        {
                            // The quantity value is only looked up once the category asks for it,
                            // which saves a query when the flag is off.
                            string quantitySpecificationValue = GetQuantitySpecificationValue(productid);
                            if (!string.IsNullOrWhiteSpace(quantitySpecificationValue))
                            {
                                // Like the catalog number, the quantity is left out when the name
                                // already contains it, ignoring case.
                                if (product.Name.IndexOf(quantitySpecificationValue, StringComparison.InvariantCultureIgnoreCase) == -1)
                                {
                                    productContent.AppendFormat(" {0}", quantitySpecificationValue);
                                }
                            }
                        }
                    }
                }
                

                // The manufacturer suffix does not depend on the category, so it is added even
                // when categoryId is zero.
                Vendor manufacturer = GetManufacturer(productid);
                if (manufacturer != null)
                {
                    productContent.AppendFormat(" from {0}", manufacturer.Name);
                }
            }
            return productContent.ToString();
        }

        /// <summary>
        /// This overload gives the same heading for an archived product. It reads the name, catalog
        /// number and vendor from the archive record and still looks up the quantity by the
        /// archived product id. Keep the two overloads in step when the heading rules change.
        /// </summary>
        public string GetProductDetailHeaderContent(ArchivedProduct archivedProduct, int categoryId)
        {
            StringBuilder productContent = new StringBuilder();
            if (archivedProduct != null)
            {
                productContent.Append(archivedProduct.ProductName);

                if (categoryId > 0)
                {
                    // need to handle catalog number and quantity
                    ICategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
                    if (!string.IsNullOrWhiteSpace(archivedProduct.CatalogNumber))
                    {
                        CategoryParameter includeCatalogNumberInSeoTagsParameter = categoryService.GetCategoryParameter(categoryId, ParameterType.IncludeCatalogNumberInSeoTags);
                        if (includeCatalogNumberInSeoTagsParameter != null && !string.IsNullOrEmpty(includeCatalogNumberInSeoTagsParameter.ParameterValue))
                        {
                            var includeInHeadingTag = includeCatalogNumberInSeoTagsParameter.ParameterValue.Split(',').Any(x => (x == "IncludeInHeadingTag"));
                            if (includeInHeadingTag && (archivedProduct.ProductName.IndexOf(archivedProduct.CatalogNumber, StringComparison.InvariantCultureIgnoreCase) == -1))
                            {
                                productContent.AppendFormat(" {0}", archivedProduct.CatalogNumber);
                            }
                        }
                        // else catalog number will not be added.
                    }

                    CategoryParameter includeQuantityInSeoTagsParameter = categoryService.GetCategoryParameter(categoryId, ParameterType.IncludeQuantityInSeoTags);
                    if (includeQuantityInSeoTagsParameter != null && !string.IsNullOrEmpty(includeQuantityInSeoTagsParameter.ParameterValue))
                    {
                        var includeInHeadingTag = includeQuantityInSeoTagsParameter.ParameterValue.Split(',').Any(x => (x == "IncludeInHeadingTag"));
                        if (includeInHeadingTag)
                        {
                            string quantitySpecificationValue = GetQuantitySpecificationValue(archivedProduct.ProductId);
                            if (!string.IsNullOrWhiteSpace(quantitySpecificationValue))
                            {
                                if (archivedProduct.ProductName.IndexOf(quantitySpecificationValue, StringComparison.InvariantCultureIgnoreCase) == -1)
                                {
                                    productContent.AppendFormat(" {0}", quantitySpecificationValue);
                                }
                            }
                        }
                    }
                }
                

                // The archive record stores the vendor id directly, so the manufacturer comes from
                // that vendor rather than from a manufacturer lookup by product.
                Vendor manufacturer = GetVendor(archivedProduct.VendorId);
                if (manufacturer != null)
                {
                    productContent.AppendFormat(" from {0}", manufacturer.Name);
                }
            }
            return productContent.ToString();
        }

        public ProductCollection GetProductsToEnableByStartDate(int batchSize, DateTime startDate, DateTime? lastRun, int siteId)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetProductsToEnableByStartDate(batchSize, startDate, lastRun, siteId);
        }

        public void UpdateProductEnabledStatusByProductIdList(bool status, string productIdList)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            productDao.UpdateProductEnabledStatusByProductIdList(status, productIdList);
            // Enabling or disabling products also stamps their content-modified time, so the
            // search index picks up the change in visibility.
            productDao.UpdateProductContentModifiedStatus(productIdList, true); // setting product content last modified to current date time.
        }

        public void UpdateProductParamterValueByParameterTypeProductIdList(ParameterType parameterType, string productIdList, string value)
        {
            IProductParameterDao productParameterDao = DaoFactory.CreateDao<IProductParameterDao>();
            productParameterDao.UpdateProductParamterValueByParameterTypeProductIdList(parameterType, productIdList, value);
        }

        public ProductCollection GetProductsToDisableByEndDate(int batchSize, DateTime endDate, DateTime? lastRun, int siteId)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetProductsToDisableByEndDate(batchSize, endDate, lastRun, siteId);
        }

        public Product GetProductByCatalogNumber(string catalogNumber, int siteId)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetProductByCatalogNumber(catalogNumber, siteId);
        }

        public VendorCollection GetTabbedVendors(int siteId)
        {
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            return vendorDao.GetTabbedVendors(siteId);
        }
        
        /// <summary>
        /// The lead action shows only when four things hold together. At least one vendor of the
        /// product is lead-enabled, at least one vendor has ShowRequestInfoButton set to True, at
        /// least one vendor's DisableAllAction resolves to False, and the product's own
        /// DisableAllActionProduct is not True. These conditions may be met by different vendors.
        /// </summary>
        public bool IsProductLeadEnabledForMatrix(int productId, int siteId)
        {
            bool leadEnabled = false;
            bool hasLeadEnabledVendor = false;
            bool showRequestInfoButton = false;
            // This starts as true, so a product with no vendors counts as disabled and never gets
            // a lead action.
            bool isVendorDisabled = true;
            bool isProductDisabled = false;
            
            ProductParameter disableProductParameter = GetProductParameter(productId, ParameterType.DisableAllActionProduct);
            if (disableProductParameter != null &&  !string.IsNullOrEmpty(disableProductParameter.ParameterValue))
            {
                // Enum.Parse throws when the stored value is not a DisplayStatus name or number,
                // so a malformed parameter fails the whole call instead of defaulting.
                isProductDisabled = (DisplayStatus)Enum.Parse(typeof(DisplayStatus), disableProductParameter.ParameterValue) == DisplayStatus.True;
            }

            foreach (ProductVendorInformation productVendorInformation in GetProductVendorInformationByProductId(productId))
            {
                // Once one vendor has set the flag, it is never reset. This makes the result "any
                // vendor" rather than "the last vendor".
                if (!hasLeadEnabledVendor)
                {
                    hasLeadEnabledVendor = productVendorInformation.ProductVendor.LeadEnabled;
                }

                // The vendor parameter lookup is skipped once a True has been found, which saves
                // one query per remaining vendor.
                if (!showRequestInfoButton)
                {
                    VendorParameter vendorParameter = GetVendorParameter(productVendorInformation.Vendor.Id, ParameterType.ShowRequestInfoButton);
                    if (vendorParameter != null && !string.IsNullOrEmpty(vendorParameter.ParameterValue))
                    {
                        showRequestInfoButton = (DisplayStatus)Enum.Parse(typeof(DisplayStatus), vendorParameter.ParameterValue) == DisplayStatus.True;
                    }
                }

                // The vendor setting falls back to the site setting, and then to False, through
                // GetVendorDisplayStatusParameter. A vendor with no setting at either level
                // therefore counts as not disabled.
                if (GetVendorDisplayStatusParameter(productVendorInformation.Vendor.Id, ParameterType.DisableAllAction, siteId) == DisplayStatus.False)
                {
                    if (isVendorDisabled)
                    {
                        isVendorDisabled = false;
                    }
                }
            }

            if ((hasLeadEnabledVendor && showRequestInfoButton) && !isVendorDisabled && !isProductDisabled)
            {
                leadEnabled = true;
            }

            return leadEnabled;
        }

        /// <summary>
        /// Resolves a vendor display setting. A missing vendor parameter, or one stored as the
        /// numeric Inherit value, falls back to the site setting. Any other value is parsed as is.
        /// </summary>
        public DisplayStatus GetVendorDisplayStatusParameter(int vendorId, ParameterType parameterType, int siteId)
        {
            var displayStatus = DisplayStatus.False;
            var vendorParameter = GetVendorParameter(vendorId, parameterType);
            // Inherit is compared as its invariant-culture integer text. A value stored as the
            // name "Inherit" does not match here and is parsed as Inherit in the else branch, so
            // it is returned without falling back to the site.
            if ((vendorParameter == null) || ((vendorParameter != null) && (vendorParameter.ParameterValue == ((int)DisplayStatus.Inherit).ToString(CultureInfo.InvariantCulture))))
            {
                displayStatus = GetSiteDisplayStatusParameter(parameterType, siteId);
            }
            else
            {
                displayStatus = (DisplayStatus)Enum.Parse(typeof(DisplayStatus), vendorParameter.ParameterValue);
            }

            return displayStatus;
        }

        /// <summary>
        /// Returns False when the site has no such parameter. A stored value that Enum.Parse cannot
        /// read throws.
        /// </summary>
        public DisplayStatus GetSiteDisplayStatusParameter(ParameterType parameterType, int siteId)
        {
            var displayStatus = DisplayStatus.False;
            var siteParameter = _siteService.GetSiteParameter(siteId, parameterType);
            if (siteParameter != null)
            {
                displayStatus = (DisplayStatus)Enum.Parse(typeof(DisplayStatus), siteParameter.ParameterValue);
            }

            return displayStatus;
        }

        public SpecificationCollection GetNewSpecificationList(DateTime lastBatchTimeStamp, string specTypeIds, int startIndex, int endIndex)
        {
            ISpecificationDao specificationDao = DaoFactory.CreateDao<ISpecificationDao>();
            return specificationDao.GetNewSpecificationList(lastBatchTimeStamp, specTypeIds, startIndex, endIndex);
        }

        public ContentLeadActionLocationCollection GetLeadActionLocationCollectionByContentTypeContentId(ContentType contentType, int contentId)
        {
            IContentLeadActionLocationDao contentLeadActionLocationDao = DaoFactory.CreateDao<IContentLeadActionLocationDao>();
            return contentLeadActionLocationDao.GetLeadActionLocationCollectionByContentTypeContentId(contentType, contentId);
        }

        /// <summary>
        /// Each entry is rewritten in full. Its old locations are removed first, and then either
        /// the action record and its locations are saved again or, when no locations remain, the
        /// action record is deleted.
        /// </summary>
        public void SaveLeadActionLocations(ContentLeadActionLocationInformationCollection leadActionLocationLocationsInfo, int contentId, ContentType contentType)
        {
            IContentLeadActionLocationDao contentLeadActionLocationDao = DaoFactory.CreateDao<IContentLeadActionLocationDao>();
            leadActionLocationLocationsInfo.ToList().ForEach(lali =>
            {
                // An Id of zero or less means the action record is new and has no saved locations
                // yet, so there is nothing to remove.
                if (lali.ContentLeadActionLocation.Id > 0)
                {
                    _locationService.DeleteContentLocations(ContentType.ContentLeadAction, lali.ContentLeadActionLocation.Id);
                }

                // An entry with an empty location list removes the lead action itself rather than
                // keeping a record with no locations.
                if (lali.ContentLocations.Any())
                {
                    lali.ContentLeadActionLocation.ContentId = contentId;
                    lali.ContentLeadActionLocation.ContentType = contentType;
                    // The save must come before the loop below, because each location takes the
                    // record's Id as its ContentId. For a new record, that Id is read from the
                    // entity after Save.
                    contentLeadActionLocationDao.Save(lali.ContentLeadActionLocation);

                    lali.ContentLocations.ToList().ForEach(cl =>
                    {
                        // Resetting Id to zero makes every location save as a new row. The old
                        // rows were removed above, so keeping the old ids would point at deleted
                        // records.
                        cl.Id = 0;
                        cl.ContentType = ContentType.ContentLeadAction;
                        cl.ContentId = lali.ContentLeadActionLocation.Id;
                        _locationService.SaveContentLocation(cl);
                    });
                }
                else
                {
                    contentLeadActionLocationDao.Delete(lali.ContentLeadActionLocation);
                }
            });
        }
        
        /// <summary>
        /// Gets the  content lead action location collection by product id list.
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        /// <returns></returns>
        public ContentLeadActionLocationCollection GetLeadActionLocationCollectionByProductIdList(string productIds)
        {
            IContentLeadActionLocationDao contentLeadActionLocationDao = DaoFactory.CreateDao<IContentLeadActionLocationDao>();
            return contentLeadActionLocationDao.GetLeadActionLocationCollectionByProductIdList(productIds);
        }
        
        /// <summary>
        /// Gets the product id boundaries.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        public Tuple<int, int> GetProductIdBoundaries(int siteId)
        {
            var productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetProductIdBoundaries(siteId);
        }

        public ProductCollection GetProductsByProductIdBoundries(int siteId, int minProductId, int maxProductId)
        {
            var productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetProductsByProductIdBoundries(siteId, minProductId, maxProductId);
        }

        /// <summary>
        /// Outside the "VendorDetail" page the module always renders. On that page it renders only
        /// when the vendor's VendorProfileDisplayOptions value contains the setting's integer as
        /// text.
        /// </summary>
        public bool ShouldRenderVendorProfileModule(int vendorId, VendorProfileDisplaySettings setting, string currentPageName)
        {
            var shouldRender = false;
            if (vendorId > 0)
            {
                VendorParameter vendorParameter = GetVendorParameter(vendorId, ParameterType.VendorProfileDisplayOptions);
                if ((vendorParameter != null) && !string.IsNullOrEmpty(vendorParameter.ParameterValue))
                {
                    // This is a plain substring test on the stored text, not a parse of separate
                    // values.
                    if (vendorParameter.ParameterValue.Contains(((int)setting).ToString()))
                    {
                        shouldRender = true;
                    }
                }
            }

            // The page check runs last and overrides the vendor check, so a vendorId of zero still
            // renders on any other page. The page name comparison is exact and case-sensitive.
            if (currentPageName != "VendorDetail")
            {
                shouldRender = true;
            }

            return shouldRender;
        }
        
        /// <summary>
        /// Gets the product search options by product id list search group id list.
        /// </summary>
        /// <param name="productIdList">The product id list.</param>
        /// <param name="searchGroupIdList">The search group id list.</param>
        /// <returns></returns>
        public Dictionary<int, SearchOptionCollection> GetProductSearchOptionsByProductIdListSearchGroupIdList(string productIdList, string searchGroupIdList)
        {
            ISearchOptionDao searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
            return searchOptionDao.GetProductSearchOptionsByProductIdListSearchGroupIdList(productIdList, searchGroupIdList);
        }

        /// <summary>
        /// Gets all products of the selective options.
        /// </summary>
        /// <param name="optionIdlist">The csv of option ids.</param>
        /// <returns>Collection of products.</returns>
        public ProductCollection GetProductsByOptionIdList(int siteId, string optionIdlist, int startRowIndex, int endRowIndex)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetProductsByOptionIdList(siteId, optionIdlist, startRowIndex, endRowIndex);
        }
        
        /// <summary>
        /// Generates the modified product report.
        /// </summary>
        public string GenerateModifiedProductReport(int siteId, string physicalPath, DateTime modifiedSince, int batchSize, int csvSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            // A batch larger than one file is pointless, so the batch size is capped at csvSize.
            batchSize = (csvSize <= batchSize) ? csvSize : batchSize;
            int batchStart = 1;
            int batchEnd = batchSize;
            string directoryPath = string.Empty;
            // Rows are paged by 1-based inclusive row positions. The first page is rows 1 to
            // batchSize.
            ProductCollection productCollection = productDao.GetProductsModifiedSince(modifiedSince, batchStart, batchEnd, siteId);
            if (productCollection.Any())
            {
                directoryPath = Path.Combine(physicalPath, string.Format("Ralneren_{0}_{1}",DateTime.Now.ToString("ddMMyyhhmmss", CultureInfo.InvariantCulture), siteId));
                Directory.CreateDirectory(directoryPath);
                
                int cummulativeProductCount = productCollection.Count;
                // The total count comes from the first page and is used for every later page, so
                // it needs a value here. Rows modified during the run do not change the stopping
                // point.
                int totalCount = productCollection.TotalCount.Value;
                while (productCollection.Count > 0)
                {
                    // A file is written once the buffer holds csvSize products, or once every
                    // counted row has been fetched or the pages have passed the total, so that the
                    // last partial file is flushed. The buffer is then replaced to start the next file.
                    if ((productCollection.Count >= csvSize) || (cummulativeProductCount == totalCount) || (batchStart > totalCount))
                    {
                        GenerateReport(productCollection, directoryPath,siteId);
                        productCollection = new ProductCollection();
                    }
                    batchStart = batchEnd + 1;
                    
                    // The next page is a full batch when that still fits in the current file, and
                    // otherwise just the room that is left. With csvSize 1000 and batchSize 300,
                    // the pages are 1-300, 301-600, 601-900, then 901-1000, which fills the first
                    // file; the next file starts at 1001-1300.
                    if ((csvSize != batchSize) && ((csvSize - productCollection.Count) >= batchSize))
                    {
                        batchEnd = batchEnd + batchSize;
                    }
                    else
                    {
                        // When batchSize equals csvSize, this branch always runs. After a file is
                        // written the buffer is empty, so the next page is a full csvSize rows.
                        batchEnd = batchEnd + csvSize - productCollection.Count;
                    }

                    // When the next start is past the total, no page is fetched. Any rows still
                    // buffered are written on the next pass, so the loop ends.
                    if (batchStart <= totalCount)
                    {
                        
                        ProductCollection tempProductCollection = productDao.GetProductsModifiedSince(modifiedSince, batchStart, batchEnd, siteId);
                        // The running count drives the "all fetched" test above, so it must
                        // include every row added to the buffer.
                        cummulativeProductCount = cummulativeProductCount + tempProductCollection.Count;
                        productCollection.AddRange(tempProductCollection);
                    }
                }
            }

            return directoryPath;
        }

        #region Private function for generating modified product csv

        /// <summary>
        /// Loads the specifications, categories and vendors for the whole batch in one query each,
        /// keyed by product id, before writing a single CSV file.
        /// </summary>
        private void GenerateReport(ProductCollection productCollection, string directoryPath, int siteId)
        {
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            var productIdList = StringHelper.GetCommaSeparatedString(productCollection, x => x.Id);
            RalnerenProductReportInformation ralnerenProductInformation = new RalnerenProductReportInformation
                                                                         {
                                                                             FilePath =
                                                                                 Path.Combine(
                                                                                     directoryPath,
                                                                                     string.Format(
                                                                                         "Ralneren_Product_Report_{0}_{1}.csv",
                                                                                         DateTime.Now.ToString("ddMMyyhhmmssFFF", CultureInfo.InvariantCulture),
                                                                                         siteId)),
                                                                             ProductsCollection = productCollection,
                                                                             ProductsSpecsCollection = _searchService.GetSpecificationsOfProducts(productIdList),
                                                                             ProductsCategoryCollection = categoryDao.GetCategoriesByProductIds(productIdList),
                                                                             ProductsVendorCollection = vendorDao.GetAllVendorsByProductIds(productIdList)
                                                                         };
            CreateCSVReport(ralnerenProductInformation);
        }

        /// <summary>
        /// Writes one CSV file with a header row. Only products that have both a category entry and
        /// a vendor entry are written. Each such product gets one line per vendor, so a product
        /// with three vendors appears three times.
        /// </summary>
        private void CreateCSVReport(RalnerenProductReportInformation ralnerenProductInfo)
        {
            // The writer opens in append mode. A file that already exists at this path keeps its
            // contents and gets a second header row.
            StreamWriter writer = new StreamWriter(ralnerenProductInfo.FilePath, true);

            var csvHeader = new[]{ ProductIdHeader, 
                 ProductNameHeader, 
                 "Product Description", 
                 "Catalog Id",
                 VendorIdHeader, 
                 CategoryNameHeader };
            StringBuilder headerSB = new StringBuilder();
            foreach (var s in csvHeader)
            {
                if (string.IsNullOrEmpty(headerSB.ToString()))
                {
                    headerSB.Append(ValidateCSVElement(s));
                }
                else
                {
                    headerSB.Append("," + ValidateCSVElement(s));
                }
            }
            writer.WriteLine(headerSB.ToString());

            foreach (Product product in ralnerenProductInfo.ProductsCollection)
            {
                if (ralnerenProductInfo.ProductsCategoryCollection.ContainsKey(product.Id) && ralnerenProductInfo.ProductsVendorCollection.ContainsKey(product.Id))
                {
                    string categoryName;
                    // The category column is only a two-way label: "Antibody" when any of the
                    // product's categories has the AntibodyCategoryId, and "Non-Antibody"
                    // otherwise.
                    if (ralnerenProductInfo.ProductsCategoryCollection[product.Id].Any(cat => cat.Id == AntibodyCategoryId))
                    {
                        categoryName = "Antibody";
                    }
                    else
                    {
                        categoryName = "Non-Antibody";
                    }
                    string description = string.Empty;
                    if (ralnerenProductInfo.ProductsSpecsCollection.ContainsKey(product.Id))
                    {
                        // The description is the value of the first specification of the
                        // description type. It is left empty when the product has no such
                        // specification.
                        IEnumerable<Specification> specs = ralnerenProductInfo.ProductsSpecsCollection[product.Id].Where(x => x.SpecificationTypeId == DescritionSpecificaionTypeId);
                        if (specs.Any())
                        {
                            description = specs.First().SpecificationValue;
                        }

                    }
                    foreach (var vendor in ralnerenProductInfo.ProductsVendorCollection[product.Id])
                    {
                        var csvLine = new List<string>();
                        csvLine.Add(product.Id.ToString());
                        csvLine.Add(product.Name);
                        csvLine.Add(description);
                        csvLine.Add(product.CatalogNumber);
                        csvLine.Add(vendor.Id.ToString());
                        csvLine.Add(categoryName);
                        StringBuilder lineSB = new StringBuilder();
                        foreach (var s in csvLine)
                        {
                            if (string.IsNullOrEmpty(lineSB.ToString()))
                            {
                                lineSB.Append(ValidateCSVElement(s));
                            }
                            else
                            {
                                lineSB.Append("," + ValidateCSVElement(s));
                            }
                        }
                        writer.WriteLine(lineSB.ToString());
                    }
                }
            }
            writer.Close();
        }

        /// <summary>
        /// Validates the CSV element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        private string ValidateCSVElement(string element)
        {
            if (element == null)
            {
                return string.Empty;
            }
            // Quotes are doubled before the field is wrapped, so the wrapping quotes themselves
            // are not doubled.
            if (element.Contains('"'))
            {
                element = element.Replace("\"", "\"\"");
            }
            // A field with a comma, quote or line break is wrapped in quotes.
            if (element.Contains(',') || element.Contains('"') || element.Contains('\n') || element.Contains('\r'))
            {
                element = "\"" + element + "\"";
            }
            return element;
        }

        #endregion

        /// <summary>
        /// Gets the product count.
        /// </summary>
        /// <param LocationId="productIdList">The location id.</param>
        /// <param LocationId="vendorId">The vendor id.</param>
        /// <returns></returns>
        public int GetProductsCountByVendorId(string productId, int vendorId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductsCountByVendorId(productId, vendorId);
        }
        
        /// <summary>
        /// Gets the product ids to index in search provider.
        /// </summary>
        /// <param LocationId="siteId">The site id.</param>
        /// <returns></returns>
        public List<int> GetProductIdsToIndexInSearchProvider(int siteId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProductIdsToIndexInSearchProvider(siteId);
        }

        /// <summary>
        /// Gets the unindexed product ids.
        /// </summary>
        /// <param LocationId="siteId">The site id.</param>
        /// <returns></returns>
        public List<int> GetUnindexedProductIds(int siteId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetUnindexedProductIds(siteId);
        }

        /// <summary>
        /// Gets the vendor parameters for product list.
        /// </summary>
        /// <param LocationId="productListCsv">The product list CSV.</param>
        /// <param LocationId="parameterType">Type of the parameter.</param>
        /// <returns></returns>
        public VendorParameterCollection GetVendorParametersForProductList(string productListCsv, ParameterType parameterType)
        {
            return DaoFactory.CreateDao<IVendorParameterDao>().GetVendorParametersForProductList(productListCsv, parameterType);
        }

        /// <summary>
        /// Gets the vendor parameters tracking scripts for products.
        /// </summary>
        /// <param name="productIdListCsv">The product id list CSV.</param>
        /// <returns></returns>
        public VendorParameterCollection GetVendorTrackingScriptsForProducts(string productIdListCsv)
        {
            return DaoFactory.CreateDao<IVendorParameterDao>().GetVendorTrackingScriptsForProducts(productIdListCsv);
        }

        /// <summary>
        /// Gets the vendor tracking scripts for category.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        public VendorParameterCollection GetVendorTrackingScriptsForCategory(int categoryId)
        {
            return DaoFactory.CreateDao<IVendorParameterDao>().GetVendorTrackingScriptsForCategory(
                categoryId);
        }

        /// <summary>
        /// Gets the vendor tracking scripts for model.
        /// </summary>
        /// <param name="modelId">The model id.</param>
        /// <returns></returns>
        public VendorParameterCollection GetVendorTrackingScriptsForModel(int modelId)
        {
            return DaoFactory.CreateDao<IVendorParameterDao>().GetVendorTrackingScriptsForModel(modelId);
        }

        /// <summary>
        /// Gets the vendor ids by spacific vendor paramter.
        /// </summary>
        /// <param LocationId="siteId">The site id.</param>
        /// <param LocationId="parameterType">Type of the parameter.</param>
        /// <returns></returns>
        public List<int> GetVendorIdsBySpecificVendorParamter(int siteId, ParameterType parameterType)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetVendorIdsBySpecificVendorParamter(siteId, parameterType);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        ///  by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByProductVendorPrice(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductVendorPriceDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedBySpecification(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<ISpecificationDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByProductVendor(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductVendorDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByProduct(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByProductSearchOption(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductSearchOptionDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByProductCategory(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductCategoryDao>().UpdateProductContentModified(taskLastRunDate);
        }
        
        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByProductDisplayStatus(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductDisplayStatusDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByModel(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IModelDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByProductToProduct(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductToProductDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByProductToUrl(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductUrlDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByCompressionGroup(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductCompressionGroupToProductDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByMultimediaItem(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductMultimediaItemDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByProductParameter(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductParameterDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByProductArticle(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductDao>().UpdateProductContentModifiedByProductArticle(taskLastRunDate);
        }

        /// <summary>
        /// Product content is the data you need to index in search for each product except options.
        /// So when record belongs to table containing product content but not effecting product content then will not update product content last modified
        /// when record in table is product data but not available for search then also not update product content last modified e.g. disable product.
        /// So only need to update product content last modified when product changes in some ways which need an update in search which is not covered.
        /// by there update methods
        /// When ever you want to update product content last modified please check twice weather this change require ProductContentLastModifed or not.
        /// </summary>
        /// <param name="taskLastRunDate">task last run date.</param>
        public void UpdateProductContentModifiedByMultimediaSetting(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<IProductMultimediaItemSettingDao>().UpdateProductContentModified(taskLastRunDate);
        }

        /// <summary>
        /// Gets the archiving product ids list.
        /// </summary>
        /// <param name="lastProcessedProductId">last processed product id.</param>
        /// <param name="productLimit">maximum number of products.</param>
        /// <param name="vendorsWithMasterTargets">vendors with master targets.</param>
        /// <param name="lastProductId">last product id.</param>
        /// <returns>list of product ids</returns>
        public List<int> GetArchivingProductIdsList(int lastProcessedProductId, int productLimit, string vendorsWithMasterTargets,out int lastProductId)
        {
            return DaoFactory.CreateDao<IProductDao>().GetArchivingProductIdsList(lastProcessedProductId, productLimit, vendorsWithMasterTargets, out lastProductId);
        }

        /// <summary>
        /// Remove the archived Product And relations.
        /// </summary>
        /// <param name="productId">product id.</param>
        public void RemoveArchivedProductandRelations(int productId)
        {
            DaoFactory.CreateDao<IProductDao>().RemoveArchivedProductandRelations(productId);
        }

        /// <summary>
        /// Gets the updated product ids for mongo sync.
        /// </summary>
        /// <param name="batchSize">batch size</param>
        /// <returns>List of updated indexes.</returns>
        public List<int> GetUpdatedProductIdsForMongoSync(int batchSize)
        {
            return DaoFactory.CreateDao<IProductDao>().GetUpdatedProductIdsForMongoSync(batchSize);
        }
    }
}
