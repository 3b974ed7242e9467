/*
 * Reads product data through DAOs and assembles composite objects from it: vendors with their
 * prices, models with their specifications, and vendors with their contact details. The constants
 * name the spreadsheet headers and prefixes used for product upload and export files.
 * SaveProductTabInformation saves every part of a product inside one TransactionScope. When a new
 * product is saved without its actions, locations or action-location tabs having been visited, it
 * first copies those settings from the manufacturer's vendor settings template, or from its
 * fallbacks. SaveProduct runs before the dependent saves, because they read product.Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web;
using MelraDex.Core.Data.Dao;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Helpers;
using Newtonsoft.Json;
using AutoMapper;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using MelraDex.Core.Data;
using MelraDex.Messaging;

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        /// <summary>
        /// Header text and prefix for model rows. They are private constants, so only code inside
        /// this class can read them.
        /// </summary>
        private const string ModelCountPrefix = "Model Count:";
        private const string ModelIdHeader = "Model Id";
        private const string ModelNameHeader = "Model Name";

        /// <summary>
        /// These are get-only instance properties that return fixed literals, so a caller needs a
        /// ProductService object to read them. The public const fields beside them can be read
        /// through the type name instead.
        /// </summary>
        public string ProductActionHeaderPrefix { get { return "Product:"; } }
        public string ActionSortOrderHeader { get { return "Sort Order"; } }
        public string ClickThroughUrlHeader { get { return "Click Through Url"; } }
        public string NewWindowHeader { get { return "New Window"; } }
        /// <summary>
        /// A public const, unlike the instance properties around it, so it is reachable as
        /// ProductService.CommonActionHeaderPrefix without an instance.
        /// </summary>
        public const string CommonActionHeaderPrefix = "Parent:";
        public string DefaultAction { get { return "Default Action"; } }

        private const string ModelStatusHeader = "Model Status";

        private const string ProductMediaFolder = "products";
        private const string ProductImageType = "jpg";
        /// <summary>
        /// File names for the default image thumbnail and the default video thumbnail, kept with
        /// the identifiers spelled as they stand.
        /// </summary>
        private const string DefalutImageThumbnail = "default_image_thumbnail.jpg";
        private const string DefalutVideoThumbnail = "default_video_thumbnail.jpg";

        // Export Models To Excel
        public const string FileSaveVirtualPath = "~/Platform/Excel/Temp";
        private const string ProductTemplateFileSavePath = "ProdcutTemplateExcelReport";
        private const string CategoryProductListFilePrefix = "CategoryProductList_";
        private const string VendorProductListFilePrefix = "VendorProductList_";
        /// <summary>
        /// Both of these begin and end with an underscore, so in a file name they sit between other
        /// parts rather than at its start.
        /// </summary>
        private const string VendorAllProductReportFilePrefix = "_All_Products_Report_";
        private const string VendorLiveProductReportFilePrefix = "_Live_Products_Report_";

        //Product Upload Header
        public const string SpecificationHeaderColumnPrefix = "Spec:";
        /// <summary>
        /// A header is marked as an action column by this prefix, which ends with a hyphen rather
        /// than the colon the other prefixes use.
        /// </summary>
        public const string ActionHeaderPrefix = "Action-";
        private const string SiteActionHeaderPrefix = "Site:";
        /// <summary>
        /// ProductCategoryPrefix and CategoryNamePrefix below both hold "Category:", so a header
        /// that starts with that text matches either constant.
        /// </summary>
        private const string ProductCategoryPrefix = "Category:";
        private const string ProductCategoryStatusPrefix = "Status:";
        private const string VendorNamePrefix = "Vendor:";
        private const string CategoryNamePrefix = "Category:";
        public const string SearchGroupsColumnHeaderPrefix = "SG:";
        public const string PriceColumnHeaderPrefix = "Price:";
        private const string ProductDocumentHeader = "Product Details:";
        public const string ProductIdHeader = "Product Id";
        private const string ProductNameHeader = "Product Name";
        private const string CatalogNumberHeader = "Catalog Number";
        private const string UrlNameHeader = "Url Name";
        public const string UrlHeader = "Url";
        private const string DateAddedHeader = "Date Added";
        private const string ProductStatusHeader = "Product Status";
        private const string ProductToCategoryLinkStatusHeader = "Product to Category Link Status";
        private const string EnabledKey = "Enabled";
        private const string DisabledKey = "Disabled";
        public const string PriceHeader = "Price";
        private const string AllProductsReportKey = "AllProducts";
        private const string LiveProductsReportKey = "LiveProducts";
        private const string AllProductsReportTitle = "All Products Report";
        private const string LiveProductsReportTitle = "Live Products Report";
        private const string AllProductsReportFilterTitle = "All Products";
        private const string LiveProductsReportFilterTitle = "Live Products";
        private const string FilterCriteriaPrefix = "Filter Criteria:";
        private const string ProductCountPrefix = "Product Count:";
        private const string MediaCoordinatorUserRole = "Media Coordinator";
        private const string SalesPersonUserRole = "Sales Person";
        public const string StartDateHeader = "Start Date";
        public const string EndDateHeader = "End Date";
        public const string SearchRankHeader = "Search Rank";
        public const string ProductHiddenHeader = "Hidden";
        public const string ProductShowInMatrixHeader = "Show in Matrix";
        public const string ProductShowDetailPageHeader = "Show Detail Page";
        public const string ProductIgnoreInRapidHeader = "Ignore in Rapid";
        public const string VendorIdHeader = "Vendor Id";
        public const string VendorNameHeader = "Vendor Name";
        public const string CategoryIdHeader = "Category Id";
        public const string CategoryNameHeader = "Category Name";
        public const string ProductEnabledHeader = "Enabled";
        public const string ProductRankHeader = "Rank";
        public const string FeaturedProductStatusHeader = "New Product Rank";
        public const string FeaturedSearchRank = "New Search Rank";
        public const string ProductTypeHeader = "Item Type";
        private const string ProductDescriptionHeader = "Description";
        public const string ProductHasImageHeader = "Has Image";
        public const string ProductParentIdHeader = "Parent Product Id";
        /// <summary>
        /// A prefix for cell data rather than a header name. It ends with a colon like the header
        /// prefixes.
        /// </summary>
        public const string ProductParentIdDataPrefix = "RowId:";
        public const string ProductParentNameHeader = "Parent Product Name";
        public const string ProductCompressionGroupHeader = "Compression Group";
        public const string ClickThoroughActionTypeHeaderPrefix = "Common:";
        /// <summary>
        /// Fixed database ids. Any comparison against them depends on these exact values.
        /// </summary>
        public const int AntibodyCategoryId = 9776;
        public const int DescritionSpecificaionTypeId = 10157;
        private const string ProductQuantityHeader = "Quantity";

        /// <summary>
        /// Instance fields rather than locals, so the column positions stored here persist between
        /// calls on the same ProductService object.
        /// </summary>
        private int _parentProductNameColumnIndex;
        private int _parentProductIdColumnIndex;
        /// <summary>
        /// The number of products handled per batch in Excel work.
        /// </summary>
        private const int ExcelProductBatchSize = 500;

        /// <summary>
        /// A static property, so it can be read without a ProductService instance.
        /// </summary>
        public static string ProductUploadTemplateMandatoryFields
        {
            get
            {
                // This is a plain literal of 26 comma-separated names and is not built from the
                // constants above, so renaming a header constant does not change it. Two entries
                // combine a prefix with a header: "Spec:Description" is
                // SpecificationHeaderColumnPrefix plus ProductDescriptionHeader, and
                // "Spec:Quantity" is the same prefix plus ProductQuantityHeader.
                return "Product Id,Item Type,Product Name,Catalog Number,Enabled,Spec:Description,Rank,Vendor Id,Vendor Name,Search Rank,Hidden,Show in Matrix,Show Detail Page,Ignore in Rapid,Has Image,Url Name,Url,Start Date,End Date,New Product Rank,New Search Rank,Spec:Quantity,Category Id,Parent Product Id,Parent Product Name,Compression Group";
            }
        }

        /// <summary>
        /// Each of these single lookups creates a new DAO from DaoFactory and returns the DAO's
        /// result without changing it.
        /// </summary>
        public SpecificationType GetSpecificationType(int id)
        {
            ISpecificationTypeDao dao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            return dao.GetById(id);
        }

        public Product GetProduct(int id)
        {
            IProductDao dao = DaoFactory.CreateDao<IProductDao>();
            return dao.GetById(id);
        }

        /// <summary>
        /// fetchMatrixVisible is nullable and is passed to the DAO as is, so null, true and false
        /// can each filter differently there.
        /// </summary>
        public SpecificationTypeCollection GetSpecificationTypesByCategoryId(int categoryId, bool? fetchMatrixVisible)
        {
            ISpecificationTypeDao dao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            return dao.GetSpecificationTypesByCategoryId(categoryId, fetchMatrixVisible);
        }

        public VendorCollection GetVendorsByCategoryId(int categoryId)
        {
            IVendorDao dao = DaoFactory.CreateDao<IVendorDao>();
            return dao.GetVendorsByCategoryId(categoryId);
        }

        public CategorySpecificationTypeCollection GetCategorySpecifications(int categoryId)
        {
            ICategorySpecificationTypeDao dao = DaoFactory.CreateDao<ICategorySpecificationTypeDao>();
            return dao.GetCategorySpecificationTypeByCategoryId(categoryId);
        }

        /// <summary>
        /// Builds one ProductVendorInformation per ProductVendor row of the product. Each row
        /// triggers one vendor lookup and one price lookup, so the number of queries grows with the
        /// vendor count. No location data is attached to the prices here; the admin variant below
        /// adds it.
        /// </summary>
        public ProductVendorInformationCollection GetProductVendorInformationByProductId(int productId)
        {
            IProductVendorDao productVendorDao = DaoFactory.CreateDao<IProductVendorDao>();
            ProductVendorCollection productVendors = new ProductVendorCollection();
            productVendors = productVendorDao.GetProductVendorsByProductId(productId);
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            ProductVendorInformationCollection productVendorInformationCollection = new ProductVendorInformationCollection();
            LocationService locationService = ServiceFactory.CreateService<LocationService>();
            foreach (ProductVendor productVendor in productVendors)
            {
                Vendor vendor = vendorDao.GetById(productVendor.VendorId);
                ProductVendorInformation productVendorInformation = new ProductVendorInformation();
                productVendorInformation.ProductVendor = productVendor;
                productVendorInformation.Vendor = vendor;
                // Prices are fetched by the ProductVendor link id, not by VendorId, so each price
                // list belongs to this product-vendor pair.
                ProductVendorPriceCollection productVendorPrices = GetProductVendorPrices(productVendor.Id);
                foreach (ProductVendorPrice productVendorPriceInformation in productVendorPrices)
                {
                    ProductVendorPriceInformation priceInformation = new ProductVendorPriceInformation();
                    priceInformation.Price = productVendorPriceInformation;
                    productVendorInformation.PriceInformations.Add(priceInformation);
                }
                productVendorInformationCollection.Add(productVendorInformation);
            }
            return productVendorInformationCollection;
        }

        /// <summary>
        /// Follows the same steps as GetProductVendorInformationByProductId. In addition, it fills
        /// UpdatedLocations on each price with the locations stored for that price under
        /// ContentType.ProductVendorPrice.
        /// </summary>
        public ProductVendorInformationCollection GetAdminProductVendorInformationByProductId(int productId)
        {
            IProductVendorDao productVendorDao = DaoFactory.CreateDao<IProductVendorDao>();
            ProductVendorCollection productVendors = new ProductVendorCollection();
            productVendors = productVendorDao.GetProductVendorsByProductId(productId);
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            ProductVendorInformationCollection productVendorInformationCollection = new ProductVendorInformationCollection();
            LocationService locationService = ServiceFactory.CreateService<LocationService>();
            foreach (ProductVendor productVendor in productVendors)
            {
                Vendor vendor = vendorDao.GetById(productVendor.VendorId);
                ProductVendorInformation productVendorInformation = new ProductVendorInformation();
                productVendorInformation.ProductVendor = productVendor;
                productVendorInformation.Vendor = vendor;
                ProductVendorPriceCollection productVendorPrices = GetProductVendorPrices(productVendor.Id);
                foreach (ProductVendorPrice productVendorPriceInformation in productVendorPrices)
                {
                    ProductVendorPriceInformation priceInformation = new ProductVendorPriceInformation();
                    priceInformation.Price = productVendorPriceInformation;
                    priceInformation.UpdatedLocations.AddRange(locationService.GetContentLocations(ContentType.ProductVendorPrice, productVendorPriceInformation.Id));
                    productVendorInformation.PriceInformations.Add(priceInformation);
                }
                productVendorInformationCollection.Add(productVendorInformation);
            }
            return productVendorInformationCollection;
        }

        /// <summary>
        /// Pairs each model of the product with its specifications, which are fetched under
        /// ContentType.Model and the model's own id. This makes one specification lookup per model.
        /// </summary>
        public ModelInformationCollection GetModelInformationByProductId(int productId)
        {
            IModelDao modelDao = DaoFactory.CreateDao<IModelDao>();
            ModelInformationCollection modelInformationCollection = new ModelInformationCollection();
            ModelCollection models = modelDao.GetModelsByProductId(productId);
            foreach (Model model in models)
            {
                ModelInformation modelInformation = new ModelInformation();
                modelInformation.Model = model;
                modelInformation.SpecificationsInformation.AddRange(GetSpecificationInformation(ContentType.Model, model.Id));
                modelInformationCollection.Add(modelInformation);
            }
            return modelInformationCollection;
        }

        public ModelCollection GetModelByProductId(int productId)
        {
            IModelDao modelDao = DaoFactory.CreateDao<IModelDao>();
            ModelCollection models = new ModelCollection();
            models = modelDao.GetModelsByProductId(productId);
            return models;
        }

        /// <summary>
        /// The sortBy string goes to the DAO, so the order of the result is whatever the DAO's
        /// sorting gives. A contact lookup is made for each vendor.
        /// </summary>
        public VendorInformationCollection GetVendorInformationByCategoryId(int categoryId, string sortBy)
        {
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            VendorCollection vendors = new VendorCollection();
            VendorInformationCollection vendorInformationCollection = new VendorInformationCollection();
            vendors = vendorDao.GetVendorsByCategoryIdWithSorting(categoryId, sortBy);
            foreach (Vendor vendor in vendors)
            {
                VendorInformation vendorInformation = new VendorInformation();
                vendorInformation.Vendor = vendor;
                // A ContactService is created on each pass of the loop, once per vendor.
                ContactService contactService = ServiceFactory.CreateService<ContactService>();
                vendorInformation.ContactInformation = contactService.GetContactInformation(ContactEntityType.Vendor, vendor.Id);
                vendorInformationCollection.Add(vendorInformation);
            }
            return vendorInformationCollection;
        }

        /// <summary>
        /// Returns null instead of an empty VendorInformation when GetVendor finds no vendor, so
        /// callers must check for null.
        /// </summary>
        public VendorInformation GetVendorInformationByVendorId(int vendorId)
        {
            Vendor vendor = GetVendor(vendorId);
            if (vendor != null)
            {
                VendorInformation vendorInformation = new VendorInformation();
                vendorInformation.Vendor = vendor;
                ContactService contactService = ServiceFactory.CreateService<ContactService>();
                vendorInformation.ContactInformation = contactService.GetContactInformation(ContactEntityType.Vendor, vendor.Id);
                return vendorInformation;
            }
            return null;
        }

        public ProductCollection GetProductsByCategoryId(int categoryId)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            ProductCollection products = new ProductCollection();
            products = productDao.GetProductsByCategoryId(categoryId);
            return products;
        }

        public Product GetProductByCategoryId(int categoryId, int productId)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetProductByCategoryId(categoryId, productId);
        }

        /// <summary>
        /// Saves every part of a product's tabs within one transaction. The three seeding blocks
        /// apply only when product.Id is 0, at least one category and at least one vendor are
        /// present, and the matching tab was not visited. Each block looks up the template again by
        /// the category ids and the manufacturer id. Template data is copied into the tab object
        /// before any save, so the later save calls persist it as the product's own data.
        /// </summary>
        public void SaveProductTabInformation(ProductTabInformation productTabInformation, FixedUrl fixedUrl)
        {
            Product product = productTabInformation.Product;
            // Stays 0 when the category list is empty, and then the fixed URL save below is
            // skipped.
            int firstProductCategoryId = 0;
            // Filled from the return value of SaveProductVendors and passed on to
            // SaveProductFixedUrl.
            int fixedUrlContainerVendorId = 0;
            // Complete is called only at the end. If any save throws before then, the scope is
            // disposed without completion, and work enlisted in the ambient transaction is rolled
            // back.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                // if product is being created then get it's action and geolocation info from Vendor Settings Template.
                if ((product.Id == 0) && (!productTabInformation.VisitedActionsTab) && (productTabInformation.ProductCategoryInformationList.Any())
                    && (productTabInformation.ProductVendorList.Any()))
                {
                    // Action seeding happens only when the vendor list yields a manufacturer; if
                    // GetManufacturer returns null, this block changes nothing.
                    Vendor manufacturer = productTabInformation.ProductVendorList.GetManufacturer();
                    string categoryId = string.Empty;
                    // The category ids are joined into one string by GetCommaSeparatedString.
                    // Together with the manufacturer id, this string selects the template.
                    categoryId = productTabInformation.ProductCategoryInformationList.GetCommaSeparatedString(x => x.ProductCategory.CategoryId);
                    if (manufacturer != null)
                    {
                        VendorSettingsTemplate productVendorSettingsTemplate = GetVendorSettingsTemplate(categoryId, manufacturer.Id);
                        if (productVendorSettingsTemplate != null)
                        {
                            // The tab's action collection is replaced by the template's actions
                            // for the product's site.
                            productTabInformation.ProductActionContentInformationCollection = _leadService.GetActionContentInformation(product.SiteId, ContentType.VendorSettingsTemplate,
                                productVendorSettingsTemplate.Id);
                            foreach (ActionContentInformation productActionContentInformation in productTabInformation.ProductActionContentInformationCollection)
                            {
                                if (productActionContentInformation.ActionContent != null)
                                {
                                    // Each copied action is moved from the template to the
                                    // product. ContentId is 0 because the product has no id yet;
                                    // the copies are saved later by SaveActionDetail, after
                                    // SaveProduct.
                                    productActionContentInformation.ActionContent.ContentId = 0;
                                    productActionContentInformation.ActionContent.ContentType = ContentType.Product;
                                    productActionContentInformation.ActionContent.Enabled = true;
                                }
                            }
                            // This makes SaveActionDetail receive false for the copied actions.
                            productTabInformation.DeleteActionContent = false;
                        }
                    }
                }
                // Location seeding tries three sources in turn: the template's locations, then the
                // manufacturer's own locations, then a single default region. For example, with no
                // template and a manufacturer that has no locations, the tab ends up with one
                // Region location.
                if ((product.Id == 0) && (!productTabInformation.VisitedLocationsTab) && (productTabInformation.ProductCategoryInformationList.Any()) &&
                    (productTabInformation.ProductVendorList.Any()))
                {
                    Vendor manufacturer = new Vendor();
                    manufacturer = productTabInformation.ProductVendorList.GetManufacturer();
                    string categoryId = string.Empty;
                    categoryId = productTabInformation.ProductCategoryInformationList.GetCommaSeparatedString(x => x.ProductCategory.CategoryId);
                    if (manufacturer != null)
                    {
                        // This starts as an empty collection, so when no template is found the
                        // Count check below is 0 and the manufacturer fallback runs.
                        ContentLocationCollection modifiedLocations = new ContentLocationCollection();
                        VendorSettingsTemplate vendorSettingTemplate = GetVendorSettingsTemplate(categoryId, manufacturer.Id);
                        if (vendorSettingTemplate != null)
                        {
                            modifiedLocations = _locationService.GetContentLocations(ContentType.VendorSettingsTemplate, vendorSettingTemplate.Id);
                            if (modifiedLocations.Count > 0)
                            {
                                foreach (ContentLocation location in modifiedLocations)
                                {
                                    // Id and ContentId are reset so that the copies are no longer
                                    // tied to the template's records, and ContentType marks them
                                    // as product locations.
                                    location.Id = 0;
                                    location.ContentId = 0;
                                    location.ContentType = ContentType.Product;
                                }
                                productTabInformation.ModifiedLocations = modifiedLocations;
                            }
                        }
                        // This also runs when a template exists but has no locations.
                        if (modifiedLocations.Count == 0)
                        {
                            modifiedLocations = _locationService.GetContentLocations(ContentType.Vendor, manufacturer.Id);
                            if (modifiedLocations.Count > 0)
                            {
                                foreach (ContentLocation location in modifiedLocations)
                                {
                                    location.Id = 0;
                                    location.ContentId = 0;
                                    location.ContentType = ContentType.Product;
                                }
                                productTabInformation.ModifiedLocations = modifiedLocations;
                            }
                            else
                            {
                                // Any locations the tab already held are cleared, so the default
                                // region is the only location saved.
                                productTabInformation.ModifiedLocations.Clear();
                                ContentLocation location = new ContentLocation();
                                location.ContentType = ContentType.Product;
                                location.LocationId = _locationService.GetDefaultRegion().Id;
                                location.LocationType = LocationType.Region;
                                productTabInformation.ModifiedLocations.Add(location);
                            }
                        }
                    }
                }
                // Lead action locations are seeded from the template only. Unlike location
                // seeding, there is no fallback when no template is found.
                if ((!productTabInformation.VisitedActionsLocationsTab) && (product.Id == 0)
                    && (productTabInformation.ProductCategoryInformationList.Any()) && (productTabInformation.ProductVendorList.Any()))
                {
                    Vendor manufacturer = productTabInformation.ProductVendorList.GetManufacturer();
                    if (manufacturer != null)
                    {
                        VendorSettingsTemplate vendorSettingTemplate = GetVendorSettingsTemplate(productTabInformation.ProductCategoryInformationList.GetCommaSeparatedString(x => x.ProductCategory.CategoryId), manufacturer.Id);
                        if (vendorSettingTemplate != null)
                        {
                            ContentLeadActionLocationInformationCollection leadActionLocationInformationCollection = GetVendorSettingTemplateActionLocationInformationCollection(vendorSettingTemplate.Id);
                            // The lambda changes each item's ContentLeadActionLocation, and the
                            // same collection is then stored on the tab.
                            leadActionLocationInformationCollection.ToList().ForEach(ali =>
                            {
                                ali.ContentLeadActionLocation.Id = 0;
                                // product.Id is 0 here, because this block runs only for new
                                // products. SaveLeadActionLocations at the end receives the saved
                                // product.Id separately.
                                ali.ContentLeadActionLocation.ContentId = product.Id;
                                ali.ContentLeadActionLocation.ContentType = ContentType.Product;
                            });
                            productTabInformation.LeadActionLocationInformation = leadActionLocationInformationCollection;
                        }
                    }
                }

                // Every later step reads product.Id, so this save must run before them.
                SaveProduct(product);

                SaveProductCategories(product, productTabInformation.ProductCategoryInformationList);

                if (productTabInformation.ProductCategoryInformationList.Count > 0)
                {
                    // Only the first category in list order supplies the category for the fixed
                    // URL.
                    firstProductCategoryId = productTabInformation.ProductCategoryInformationList[0].ProductCategory.CategoryId;
                }

                foreach (SpecificationInformation specificationInformation in productTabInformation.CurrentSpecificationInformation)
                {
                    specificationInformation.Specification.ContentId = product.Id;
                    specificationInformation.Specification.ContentType = ContentType.Product;
                    // Any negative id, for example -3, is changed to 0 before SaveSpecification is
                    // called.
                    if (specificationInformation.Specification.Id < 0)
                    {
                        specificationInformation.Specification.Id = 0;
                    }
                    SaveSpecification(specificationInformation.Specification);
                }

                // The returned vendor id is kept for the fixed URL save below.
                fixedUrlContainerVendorId = SaveProductVendors(product, productTabInformation.ProductVendorList);
                // The third argument is passed as false in both this call and the next.
                SaveProductModelInformation(product, productTabInformation.ModelInformationList, false);
                SaveProductToProductInformation(product, productTabInformation.ProductToProductList, false);
                // Each parameter is linked to the product by its id before it is saved, one save
                // per parameter.
                foreach (ProductParameter productParameter in productTabInformation.ProductParameterList)
                {
                    productParameter.ProductId = product.Id;
                    SaveProductParameter(productParameter);
                }
                SaveProductSearchOption(product, productTabInformation.SearchOptions);

                SaveProductDisplayStatusList(product, productTabInformation.ProductDisplayStatusList);
                SaveProductContentAssociationAndSettings(product, productTabInformation.ContentToContentList, productTabInformation.ContentToContentSettings);
                // A fixed URL is saved only when the first category has a non-zero id. With no
                // fixedUrl supplied, an empty URL is passed and includeInSitemap is true.
                if (firstProductCategoryId != 0)
                {
                    if (fixedUrl != null)
                    {
                        SaveProductFixedUrl(product, firstProductCategoryId, fixedUrl.Url, fixedUrlContainerVendorId, fixedUrl.IncludeInSitemap);
                    }
                    else
                    {
                        SaveProductFixedUrl(product, firstProductCategoryId, string.Empty, fixedUrlContainerVendorId, true);
                    }
                }

                // The location collections here may have been replaced above by the seeded
                // template, vendor or default-region data.
                SaveProductGeoLocation(product, productTabInformation.ModifiedLocations, productTabInformation.DeletedLocations);
                SaveActionDetail(product, productTabInformation.ProductActionContentInformationCollection, productTabInformation.DeleteActionContent);
                SaveContentActionUrls(product, productTabInformation.ContentActionUrlInformationList);
                SaveProductUrls(product, productTabInformation.ProductUrlInformationList);
                // Runs after the product, vendor and model saves above, within the same
                // transaction.
                UpdateSKUStatus(product.Id);
                SaveProductMetadata(productTabInformation.Metadata, product);
                // Page metadata is handled only when the collection is non-null. It runs after
                // SaveProductMetadata, so the page entries take productTabInformation.Metadata.Id
                // as it stands after that call.
                if (productTabInformation.ContentMetadataPageCollection != null)
                {
                    SetPageContentMetatagId(productTabInformation);
                    SaveProductPageMetadata(productTabInformation.ContentMetadataPageCollection);
                }
                SaveLeadActionLocations(productTabInformation.LeadActionLocationInformation, product.Id, ContentType.Product);
                // Commits all of the above as one unit; without this call none of it is kept.
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Copies the same Metadata.Id onto every page entry. It requires
        /// productTabInformation.Metadata to be non-null whenever the page collection has entries,
        /// or a NullReferenceException is thrown.
        /// </summary>
        private static void SetPageContentMetatagId(ProductTabInformation productTabInformation)
        {
            foreach (var pageMetadata in productTabInformation.ContentMetadataPageCollection)
            {
                pageMetadata.ContentMetadataId = productTabInformation.Metadata.Id;
            }
        }

        /// <summary>
        /// Uses one DAO for all pages and saves them one by one. Because it is called from
        /// SaveProductTabInformation, the saves join that method's transaction.
        /// </summary>
        private void SaveProductPageMetadata(ContentMetadataPageCollection productContentMetadataPageCollectionMetadataPageCollection)
        {
            IContentMetadataPageDao contentMetadataDao = DaoFactory.CreateDao<IContentMetadataPageDao>();
            foreach (var metadataPage in productContentMetadataPageCollectionMetadataPageCollection)
            {
                contentMetadataDao.Save(metadataPage);
            }
        }
    }
}
