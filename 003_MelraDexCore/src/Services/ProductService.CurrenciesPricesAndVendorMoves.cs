/*
 * Builds spreadsheet report rows for products and their models, fills an article's product slots,
 * and passes currency, price, country-to-currency, vendor and URL reads and writes to data-access
 * objects made by DaoFactory. Report code threads a row index through PopulateProduct and
 * PopulateModel. Each one writes below the index it is given and returns the last index it
 * reached, so the caller keeps writing further down. Slot filling runs in three stages: fixed ids,
 * then associated products, then random products. A growing comma-separated id list is carried
 * from one stage to the next. Merging one vendor into another moves products, exhibition, category
 * and content links to the target, then disables the source vendors, all inside one
 * TransactionScope.
 */
namespace MelraDex.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;
    using System.Transactions;
    using MelraDex.Core.Services;
    using Syncfusion.XlsIO;
    public partial class ProductService : ServiceBase, IProductService
    {
        /// <summary>
        /// Writes one product row and returns the index of the last row written for it. When the
        /// product has models, a model header row and one row per model follow the product row. The
        /// all-products report writes every product and model, with three status columns just left
        /// of currentColumnIndex: created date, product enabled and category link enabled. Any
        /// other report writes a product only when the product, its category link and its vendor
        /// link are all enabled, and it fills just a created-date column. hasModel is assigned on
        /// every path.
        /// </summary>
        private int PopulateProduct(SpecificationTypeCollection specTypes, Product product, Category category, Vendor vendor, int currentColumnIndex, int rowIndex, IWorksheet worksheet, string requestedReport, CategoryService categoryService, out bool hasModel, ContentType contentType)
        {
            // Both links are looked up before the report type is checked. productCategory is read
            // in both branches, productVendor only in the filtered one.
            ProductCategory productCategory = categoryService.GetByProductIdAndCategoryId(product.Id, category.Id);
            ProductVendor productVendor = GetProductVendor(product.Id, vendor.Id);
            if (requestedReport == AllProductsReportKey)
            {
                // The pre-increment moves to the row below the last one written. If the product
                // has no models, the returned index is this product's row.
                this.PopulateProductDataRow(worksheet, product, ++rowIndex, false);
                // The three status columns sit at currentColumnIndex - 3, -2 and -1. Specification
                // and price values start at currentColumnIndex.
                this.PopulateContentRow(worksheet, currentColumnIndex - 3, rowIndex, product.Created.ToString());
                this.PopulateContentRow(worksheet, currentColumnIndex - 2, rowIndex, product.Enabled ? "Enabled" : DisabledKey);
                this.PopulateContentRow(worksheet, currentColumnIndex - 1, rowIndex, productCategory.Enabled ? "Enabled" : DisabledKey);
                this.PopulateSpecificationAndPriceDataRow(specTypes, product.Id, vendor.Id, currentColumnIndex, rowIndex, worksheet);
                hasModel = product.HasModel;

                if (product.HasModel)
                {
                    // The model header goes on the row after the product. The start column it
                    // returns replaces currentColumnIndex, so model status and specification
                    // columns line up with the model header, not with the product layout.
                    currentColumnIndex = this.PopulateModelColumnHeaders(worksheet, ++rowIndex, requestedReport);
                    SpecificationTypeCollection modelSpecTypes = this.PopulatModelSpecificationTypeColumnHeaders(worksheet, currentColumnIndex, rowIndex, product.Id, product.SiteId, true);

                    // The loop advances rowIndex itself and ignores PopulateModel's return value.
                    // PopulateModel writes at one past the index it receives. With the header on
                    // row 11, the first model lands on 12 and rowIndex becomes 12. The next model
                    // lands on 13, and 13 is returned.
                    foreach (Model model in this.GetModelByProductId(product.Id))
                    {
                        PopulateModel(modelSpecTypes, model, currentColumnIndex, rowIndex, worksheet, requestedReport);
                        rowIndex++;
                    }
                }
            }
            else if (product.Enabled && productCategory.Enabled && productVendor.Enabled)
            {
                this.PopulateProductDataRow(worksheet, product, ++rowIndex, false);
                // Only one status column here: the created date, directly left of
                // currentColumnIndex.
                this.PopulateContentRow(worksheet, currentColumnIndex - 1, rowIndex, product.Created.ToString());
                this.PopulateSpecificationAndPriceDataRow(specTypes, product.Id, vendor.Id, currentColumnIndex, rowIndex, worksheet);
                hasModel = product.HasModel;

                if (product.HasModel)
                {
                    currentColumnIndex = this.PopulateModelColumnHeaders(worksheet, ++rowIndex, requestedReport);
                    SpecificationTypeCollection modelSpecTypes = this.PopulatModelSpecificationTypeColumnHeaders(worksheet, currentColumnIndex, rowIndex, product.Id, product.SiteId, true);

                    // In non-all reports PopulateModel writes nothing for a disabled model, but
                    // the loop below still increments rowIndex. Filtering here first keeps
                    // disabled models from leaving blank rows between enabled ones.
                    foreach (Model model in this.GetModelByProductId(product.Id).Where(x => x.Enabled == true))
                    {
                        PopulateModel(modelSpecTypes, model, currentColumnIndex, rowIndex, worksheet, requestedReport);
                        rowIndex++;
                    }
                }
            }
            else
            {
                // Nothing is written for a skipped product, so rowIndex comes back unchanged and
                // the out value still has to be set.
                hasModel = false;
            }
            return rowIndex;
        }

        /// <summary>
        /// Writes one model row at rowIndex + 1 and returns that index. In a filtered report a
        /// disabled model is skipped and rowIndex is returned unchanged. The all-products report
        /// puts the created date and the enabled status in the two columns left of
        /// currentColumnIndex. Other reports put only the created date in the column just left of
        /// it. Specification values start at currentColumnIndex.
        /// </summary>
        private int PopulateModel(SpecificationTypeCollection specTypes, Model model, int currentColumnIndex, int rowIndex, IWorksheet worksheet, string requestedReport)
        {
            if (requestedReport == AllProductsReportKey)
            {
                this.PopulateModelDataRow(worksheet, model, ++rowIndex);
                this.PopulateContentRow(worksheet, currentColumnIndex - 2, rowIndex, model.Created.ToString());
                this.PopulateContentRow(worksheet, currentColumnIndex - 1, rowIndex, model.Enabled ? "Enabled" : DisabledKey);
                this.PopulateModelSpecificationDataRow(model.Id, specTypes, worksheet, currentColumnIndex, rowIndex);
            }
            else if (model.Enabled)
            {
                this.PopulateModelDataRow(worksheet, model, ++rowIndex);
                this.PopulateContentRow(worksheet, currentColumnIndex - 1, rowIndex, model.Created.ToString());
                this.PopulateModelSpecificationDataRow(model.Id, specTypes, worksheet, currentColumnIndex, rowIndex);
            }
            return rowIndex;
        }

        /// <summary>
        /// Writes bold summary labels on row 2, starting at column 12. A vendor or category name
        /// label goes in column 12, then the product count in 13 and the model count in 14. For any
        /// other content type, column 12 stays empty, but the counts still land in 13 and 14
        /// because headerColumn is pre-incremented either way.
        /// </summary>
        public void PopulateReportSummery(IWorksheet worksheet, int productCount, int modelCount, string contentName, ContentType contentType)
        {
            int headerRow = 2;
            int headerColumn = 12;
            if (contentType == ContentType.Vendor)
            {
                this.PopulateSummaryHeader(worksheet, headerRow, headerColumn, VendorNamePrefix + contentName);
            }
            else if (contentType == ContentType.Category)
            {
                this.PopulateSummaryHeader(worksheet, headerRow, headerColumn, "Category:" + contentName);
            }
            this.PopulateSummaryHeader(worksheet, headerRow, ++headerColumn, ProductCountPrefix + productCount.ToString());
            this.PopulateSummaryHeader(worksheet, headerRow, ++headerColumn, ModelCountPrefix + modelCount.ToString());
        }

        /// <summary>
        /// Sets one cell's text and makes its font bold.
        /// </summary>
        private void PopulateSummaryHeader(IWorksheet worksheet, int row, int column, string header)
        {
            worksheet.Range[row, column].Value = header;
            worksheet.Range[row, column].CellStyle.Font.Bold = true;
        }

        /// <summary>
        /// The all-products report returns the vendor's total from the rank-grouped product counts.
        /// Other reports return the vendor's live product count.
        /// </summary>
        public int GetProductCounts(bool isAllProductsReport, Vendor vendor)
        {
            if (isAllProductsReport)
            {
                VendorProductSummary summary = new VendorProductSummary();
                VendorProductCounts vendorProductCounts = DaoFactory.CreateDao<IVendorDao>().GetVendorProductCountByProductRank(vendor.Id);
                summary.VendorProductCountInfo = vendorProductCounts;
                return vendorProductCounts.TotalCount;
            }
            return this.GetVendorLiveProductCount(vendor);
        }

        /// <summary>
        /// The all-products report counts every model for the site and vendor, and other reports
        /// count only enabled ones. This mirrors how PopulateModel treats disabled models.
        /// </summary>
        private int GetModelCount(bool isAllProductsReport, int vendorId, int siteId)
        {
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            if (isAllProductsReport)
            {
                return vendorDao.GetModelCountBySiteIdVendorId(siteId, vendorId);
            }
            return vendorDao.GetEnableModelCountBySiteIdVendorId(siteId, vendorId);
        }

        /// <summary>
        /// Returns up to numberOfSlots products for an article. Fixed ids from fixedProducts come
        /// first. Products associated with the article come next, capped at
        /// associateContentNumberOfSlots. Random products from the article's related categories
        /// fill whatever remains. Because fixedProducts is passed by ref to the associated step,
        /// the id list sent with the final request includes every associated product just added.
        /// </summary>
        public ProductCollection GetRandomizedProducts(int numberOfSlots, int articleId, int siteId, GeoLocation userGeoLocation, int associateContentNumberOfSlots, string fixedProducts)
        {
            ProductCollection productCollection = new ProductCollection();

            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            // Split keeps empty entries: "" gives one empty element, and "3,,5" gives three
            // elements. Empty entries are skipped below but still count toward Length. A null
            // fixedProducts throws here.
            string[] fixedProductIds = fixedProducts.Split(',');

            // With more ids than slots, the whole list and numberOfSlots go to the data layer in
            // one call. Otherwise each id is loaded on its own, in list order. For example, five
            // ids for three slots take the single call, while three ids for three slots are loaded
            // one by one.
            if (fixedProductIds.Length > numberOfSlots)
            {
                productCollection.AddRange(productDao.GetRandomizedProducts(siteId, fixedProducts, numberOfSlots, userGeoLocation));
            }
            else
            {
                foreach (string fixedProduct in fixedProductIds)
                {
                    if (!string.IsNullOrEmpty(fixedProduct))
                    {
                        // A non-numeric entry throws FormatException. White space around a number
                        // is accepted, so "4, 9" parses both ids.
                        int productId = Convert.ToInt32(fixedProduct, CultureInfo.InvariantCulture);
                        Product product = productDao.GetProductLocalized(productId, userGeoLocation);
                        // An id with no localized product is dropped, which leaves its slot open
                        // for the later stages.
                        if (product != null)
                        {
                            productCollection.Add(product);
                        }
                    }
                }
            }

            if (productCollection.Count < numberOfSlots)
            {
                // Associated products may take the open slots, but never more than
                // associateContentNumberOfSlots. Example: 6 slots and 2 fixed products leave 4
                // open. With a cap of 3, the associated step asks for 3.
                int associatedContentNumberOfSlots = numberOfSlots - productCollection.Count;
                if (associatedContentNumberOfSlots > associateContentNumberOfSlots)
                {
                    associatedContentNumberOfSlots = associateContentNumberOfSlots;
                }
                // Passed by ref so the ids of associated products are appended to fixedProducts
                // before the random request below uses it.
                this.GetAssociateProducts(productCollection, articleId, siteId, userGeoLocation, associatedContentNumberOfSlots, ref fixedProducts);
                // Recomputed from the actual count, because the associated step may find fewer
                // products than it asked for. If it found 1 in the example above, 3 slots remain
                // for random products.
                associatedContentNumberOfSlots = numberOfSlots - productCollection.Count;

                if (associatedContentNumberOfSlots > 0)
                {
                    ProductCollection randomizedProductCollection = new ProductCollection();
                    randomizedProductCollection = productDao.GetRandomizedProductsForArticleRelatedCategories(associatedContentNumberOfSlots, articleId, siteId, userGeoLocation, fixedProducts);
                    // The random products are appended only when the data layer reports a nonzero
                    // TotalCount.
                    if (randomizedProductCollection.TotalCount != 0)
                    {
                        productCollection.AddRange(randomizedProductCollection);
                    }
                }
            }
            // TotalCount is set to the number of products actually gathered across all stages.
            productCollection.TotalCount = productCollection.Count;
            return productCollection;
        }

        /// <summary>
        /// Appends products associated with the article to productList. The fixed id list is passed
        /// to the data layer with the request, and the ids of the products found are added to it.
        /// </summary>
        private void GetAssociateProducts(ProductCollection productList, int articleId, int siteId, GeoLocation userGeoLocation, int associateContentNumberOfSlots, ref string fixedProducts)
        {
            ProductCollection associateProductCollection = new ProductCollection();
            associateProductCollection = DaoFactory.CreateDao<IProductDao>().GetRandomizedAssociatedProductsForArticle(associateContentNumberOfSlots, articleId, siteId, userGeoLocation, fixedProducts);
            // Nothing is appended, and fixedProducts stays unchanged, when the data layer reports
            // a TotalCount of zero.
            if (associateProductCollection.TotalCount != 0)
            {
                foreach (Product associateProduct in associateProductCollection)
                {
                    // The first id starts the list without a leading comma. Later ids are joined
                    // with a comma, so an empty list becomes "4" and then "4,9".
                    if (string.IsNullOrEmpty(fixedProducts))
                    {
                        fixedProducts = associateProduct.Id.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        fixedProducts += "," + associateProduct.Id.ToString(CultureInfo.InvariantCulture);
                    }
                    productList.Add(associateProduct);
                }
            }
        }

        /// <summary>
        /// Returns the product localized for geoLocation, as the fixed-id stage above does.
        /// </summary>
        public Product GetProduct(int productId, GeoLocation geoLocation)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetProductLocalized(productId, geoLocation);
        }

        public CurrencyCollection GetCurrencyCollection()
        {
            ICurrencyDao currencyDao = DaoFactory.CreateDao<ICurrencyDao>();
            return currencyDao.GetCurrencyCollection();
        }

        /// <summary>
        /// currencyIdList goes to the data layer unchanged.
        /// </summary>
        public CurrencyCollection GetCurrencyCollectionByIdList(string currencyIdList)
        {
            ICurrencyDao currencyDao = DaoFactory.CreateDao<ICurrencyDao>();
            return currencyDao.GetCurrencyCollection(currencyIdList);
        }

        /// <summary>
        /// Saves the currency and makes its country links match countryToCurrencyList. Everything
        /// runs inside one TransactionScope, so a failing save or delete rolls back all of them.
        /// The currency is saved first so its Id can be stamped on each link. Any existing link
        /// whose Id is missing from the list is then deleted. Example: existing links 1, 2 and 3
        /// with a list holding 2 and 3 leaves 1 to be deleted.
        /// </summary>
        public void SaveCurrencyValue(Currency currency, CountryToCurrencyCollection countryToCurrencyList)
        {
            using (TransactionScope transaction = new TransactionScope())
            {
                ICurrencyDao currencyDao = DaoFactory.CreateDao<ICurrencyDao>();
                currencyDao.Save(currency);
                ICountryToCurrencyDao countryToCurrencyDao = DaoFactory.CreateDao<ICountryToCurrencyDao>();
                // Read before the links below are saved, so links added by this call are not in
                // this collection and cannot be removed by the delete loop.
                CountryToCurrencyCollection existingCountryToCurrencyCollection = countryToCurrencyDao.GetCountryToCurrencyByCurrencyId(currency.Id);

                foreach (var countryToCurrency in countryToCurrencyList)
                {
                    countryToCurrency.CurrencyId = currency.Id;
                    countryToCurrencyDao.Save(countryToCurrency);
                }

                foreach (var existingCountryToCurrency in existingCountryToCurrencyCollection)
                {
                    // Matching is by Id only. Each pass scans the whole given list, so cost grows
                    // with existing links times given links.
                    if (countryToCurrencyList.FirstOrDefault(c => c.Id == existingCountryToCurrency.Id) == null)
                    {
                        countryToCurrencyDao.DeleteById(existingCountryToCurrency.Id);
                    }
                }

                // Without Complete, disposing the scope rolls back every write made inside it.
                transaction.Complete();
            }
        }

        public Currency GetCurrency(int currencyId)
        {
            ICurrencyDao currencyDao = DaoFactory.CreateDao<ICurrencyDao>();
            return currencyDao.GetById(currencyId);
        }

        /// <summary>
        /// Deletes the currency, then records its id as deleted master data with the Currency
        /// content type. currency.Id is read from the object after the delete call.
        /// </summary>
        public void DeleteCurrency(Currency currency)
        {
            ICurrencyDao currencyDao = DaoFactory.CreateDao<ICurrencyDao>();
            currencyDao.Delete(currency);

            IRapidDeletedMasterDataDao rapidDeletedMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();
            rapidDeletedMasterDataDao.Save(new RapidDeletedMasterData(currency.Id, MasterDataSyncContentType.Currency));
        }

        public ProductVendorPriceCollection GetProductVendorPrices(int productVendorId)
        {
            IProductVendorPriceDao productVendorPriceDao = DaoFactory.CreateDao<IProductVendorPriceDao>();
            return productVendorPriceDao.GetProductVendorPrices(productVendorId);
        }

        public void SaveProductVendorPrice(ProductVendorPrice productVendorPrice)
        {
            IProductVendorPriceDao productVendorPriceDao = DaoFactory.CreateDao<IProductVendorPriceDao>();
            productVendorPriceDao.Save(productVendorPrice);
        }

        /// <summary>
        /// Same save as the overload above, with contentModified passed through to the data layer.
        /// </summary>
        public void SaveProductVendorPrice(ProductVendorPrice productVendorPrice, bool contentModified)
        {
            IProductVendorPriceDao productVendorPriceDao = DaoFactory.CreateDao<IProductVendorPriceDao>();
            productVendorPriceDao.SaveWithContentModifiedStatus(productVendorPrice, contentModified);
        }

        /// <summary>
        /// Content-location rows for the price are deleted first, then the price row itself.
        /// </summary>
        public void DeleteProductVendorPriceByProductVendorPriceId(int productVendorPriceId)
        {
            IContentLocationDao contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
            contentLocationDao.DeleteContentLocations(ContentType.ProductVendorPrice, productVendorPriceId);

            IProductVendorPriceDao productVendorPriceDao = DaoFactory.CreateDao<IProductVendorPriceDao>();
            productVendorPriceDao.DeleteById(productVendorPriceId);
        }

        public CurrencyCollection GetCurrencyByCountryId(int countryId)
        {
            ICurrencyDao currencyDao = DaoFactory.CreateDao<ICurrencyDao>();
            // Looks currencies up by country id, using the overload that takes an int.
            return currencyDao.GetCurrencyCollection(countryId);
        }

        public void SaveCountryToCurrency(CountryToCurrency countryToCurrency)
        {
            ICountryToCurrencyDao countryToCurrencyDao = DaoFactory.CreateDao<ICountryToCurrencyDao>();
            countryToCurrencyDao.Save(countryToCurrency);
        }

        public CountryToCurrencyCollection GetCountryToCurrency(int countryId)
        {
            ICountryToCurrencyDao countryToCurrencyDao = DaoFactory.CreateDao<ICountryToCurrencyDao>();
            return countryToCurrencyDao.GetCountryToCurrency(countryId);
        }

        public CountryToCurrency GetCountryToCurrency(int countryId, int currencyId)
        {
            ICountryToCurrencyDao countryToCurrencyDao = DaoFactory.CreateDao<ICountryToCurrencyDao>();
            return countryToCurrencyDao.GetCountryToCurrency(countryId, currencyId);
        }

        public void DeleteCountryToCurrency(int countryToCurrencyId)
        {
            ICountryToCurrencyDao countryToCurrencyDao = DaoFactory.CreateDao<ICountryToCurrencyDao>();
            countryToCurrencyDao.DeleteById(countryToCurrencyId);
        }

        /// <summary>
        /// productVendorIds and location are passed to the data layer unchanged.
        /// </summary>
        public ProductVendorPriceCollection GetProductVendorPrices(string productVendorIds, GeoLocation location)
        {
            IProductVendorPriceDao productVendorPriceDao = DaoFactory.CreateDao<IProductVendorPriceDao>();
            return productVendorPriceDao.GetProductVendorPrices(productVendorIds, location);
        }

        public VendorCollection GetChildVendorsByParentVendorId(int siteId, int parentVendorId)
        {
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            return vendorDao.GetChildVendorsBySiteId(siteId, parentVendorId);
        }

        public Dictionary<int, VendorCollection> GetChildVendorsByParentVendors(int siteId, string parentVendorIds)
        {
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            // The result maps int keys to vendor collections, as built by the data layer from the
            // parentVendorIds string.
            return vendorDao.GetChildVendorsByParentVendors(siteId, parentVendorIds);
        }

        /// <summary>
        /// Merges the vendors named in sourceChildVendorString into targetVendor inside one
        /// TransactionScope. Products move first, then exhibition links, category links, and both
        /// sides of content-to-content links. The source vendor and its children are disabled last.
        /// The move steps read sourceChildVendorString, while disabling reads
        /// sourceChildVendorCollection, so both must describe the same vendors. The method returns
        /// true when it finishes. A failure throws instead, and the scope rolls back every step.
        /// </summary>
        public bool MoveVendorToVendor(Vendor sourceVendor, Vendor targetVendor, int siteId, VendorCollection sourceChildVendorCollection, string sourceChildVendorString)
        {
            using (TransactionScope trans = new TransactionScope())
            {
                this.MoveSourceVendorProducts(targetVendor, sourceChildVendorString);
                this.MoveExhibitionVendorAssociationsToTargetVendor(targetVendor, sourceChildVendorString);
                this.MoveCategoryToVendorAssociationsToTargetVendor(targetVendor, sourceChildVendorString);
                this.MoveContentToContentAssociationsToTargetVendor(targetVendor, sourceChildVendorString, siteId);
                this.MoveAssociatedContentToContentAssociationsToTargetVendor(targetVendor, siteId, sourceChildVendorString);
                this.DisableSourceVendorsByVendorIds(sourceVendor, sourceChildVendorCollection);
                // Every step above runs before Complete, so a throw in any of them leaves the
                // move, the deletes and the disabling undone together.
                trans.Complete();
            }
            return true;
        }

        /// <summary>
        /// Does nothing for a null or empty list. Each id is handled separately. The product links
        /// found by the two common-seller lookups are deleted together with their prices, then
        /// UpdateVendorProducts is called with the target and source ids. Entries that fail
        /// int.TryParse, such as blanks from ",,", are skipped.
        /// </summary>
        private void MoveSourceVendorProducts(Vendor targetVendor, string sourceChildVendorString)
        {
            if (!string.IsNullOrEmpty(sourceChildVendorString))
            {
                string[] sourceChildVendorList = sourceChildVendorString.Split(',');
                foreach (var sourceChildVendor in sourceChildVendorList)
                {
                    int sourceChildVendorId = 0;
                    if (int.TryParse(sourceChildVendor, out sourceChildVendorId))
                    {
                        ProductVendorCollection productVendorCollection = this.GetCommonSellerVendorProductsForSourceVendor(targetVendor.Id, sourceChildVendorId);
                        // Lookups from the source side and the target side are combined into one
                        // collection, so a single delete pass removes both sets.
                        productVendorCollection.AddRange(this.GetCommonSellerVendorProductsForTargetVendor(targetVendor.Id, sourceChildVendorId));
                        this.DeleteProductVendors(productVendorCollection);
                        this.UpdateVendorProducts(targetVendor.Id, sourceChildVendorId);
                    }
                }
            }
        }

        /// <summary>
        /// Each link's prices are deleted before the link itself.
        /// </summary>
        private void DeleteProductVendors(ProductVendorCollection productVendorCollection)
        {
            if (productVendorCollection.Count > 0)
            {
                foreach (var productVendor in productVendorCollection)
                {
                    this.DeleteProductVendorPriceByProductVendor(productVendor);
                    this.DeleteProductVendor(productVendor);
                }
            }
        }

        /// <summary>
        /// Moves exhibition links from the source vendors to the target. A source link whose
        /// exhibition the target already has is deleted, and any other source link is repointed to
        /// the target and saved. Example: the target has exhibition 7, and the source has links to
        /// 7 and 9. The link to 7 is deleted and the link to 9 becomes the target's. When the
        /// target has no links, every source link is repointed.
        /// </summary>
        private void MoveExhibitionVendorAssociationsToTargetVendor(Vendor targetVendor, string sourceChildVendorString)
        {
            ExhibitionVendorCollection sourceExhibitionVendors = this._exhibitionService.GetExhibitionVendorsByVendorIds(sourceChildVendorString);
            ExhibitionVendorCollection targetExhibitionVendors = this._exhibitionService.GetExhibitionVendorsByVendorIds(targetVendor.Id.ToString(CultureInfo.InvariantCulture));
            if (sourceExhibitionVendors.Count > 0 && targetExhibitionVendors.Count > 0)
            {
                foreach (var sourceExhibitionVendor in sourceExhibitionVendors)
                {
                    bool hasMatch = false;
                    foreach (var targetExhibitionVendor in targetExhibitionVendors)
                    {
                        // The Id check stops a row from matching itself when the target's id is
                        // also in sourceChildVendorString, since that row would then appear in
                        // both lists.
                        if (sourceExhibitionVendor.ExhibitionId == targetExhibitionVendor.ExhibitionId && sourceExhibitionVendor.Id != targetExhibitionVendor.Id)
                        {
                            hasMatch = true;
                            break;
                        }
                    }
                    if (!hasMatch)
                    {
                        sourceExhibitionVendor.VendorId = targetVendor.Id;
                        this._exhibitionService.SaveExhibitionVendor(sourceExhibitionVendor);
                    }
                    else
                    {
                        this._exhibitionService.DeleteExhibitionVendorById(sourceExhibitionVendor.Id);
                    }
                }
            }
            else if (sourceExhibitionVendors.Count > 0)
            {
                foreach (var sourceExhibitionVendor in sourceExhibitionVendors)
                {
                    sourceExhibitionVendor.VendorId = targetVendor.Id;
                    this._exhibitionService.SaveExhibitionVendor(sourceExhibitionVendor);
                }
            }
        }

        /// <summary>
        /// Same rule as the exhibition move, keyed on CategoryId. The target's links come from
        /// GetCategoryVendors by id rather than from the by-ids lookup.
        /// </summary>
        private void MoveCategoryToVendorAssociationsToTargetVendor(Vendor targetVendor, string sourceChildVendorString)
        {
            CategoryVendorCollection sourceCategoryVendors = this._categoryService.GetCategoryVendorsByVendorIds(sourceChildVendorString);
            CategoryVendorCollection targetCategoryVendors = this._categoryService.GetCategoryVendors(targetVendor.Id);
            if (sourceCategoryVendors.Count > 0 && targetCategoryVendors.Count > 0)
            {
                foreach (var sourceCategoryVendor in sourceCategoryVendors)
                {
                    bool hasMatch = false;
                    foreach (var targetCategoryVendor in targetCategoryVendors)
                    {
                        if (sourceCategoryVendor.CategoryId == targetCategoryVendor.CategoryId && sourceCategoryVendor.Id != targetCategoryVendor.Id)
                        {
                            hasMatch = true;
                            break;
                        }
                    }
                    if (!hasMatch)
                    {
                        sourceCategoryVendor.VendorId = targetVendor.Id;
                        this._categoryService.SaveCategoryVendor(sourceCategoryVendor);
                    }
                    else
                    {
                        this._categoryService.DeleteCategoryVendor(sourceCategoryVendor.Id);
                    }
                }
            }
            else if (sourceCategoryVendors.Count > 0)
            {
                foreach (var sourceCategoryVendor in sourceCategoryVendors)
                {
                    sourceCategoryVendor.VendorId = targetVendor.Id;
                    this._categoryService.SaveCategoryVendor(sourceCategoryVendor);
                }
            }
        }

        /// <summary>
        /// Handles links whose ContentId side is the vendor. A source link duplicates a target link
        /// when its associated content id, type and site all match under a different row id.
        /// Duplicates are deleted, and every other source link gets ContentId set to the target.
        /// </summary>
        private void MoveContentToContentAssociationsToTargetVendor(Vendor targetVendor, string sourceChildVendorString, int siteId)
        {
            ContentToContentCollection targetContentToContentCollection = this._contentService.GetContentToContentCollectionByVendorIds(targetVendor.Id.ToString(CultureInfo.InvariantCulture), siteId);
            ContentToContentCollection sourceContentToContentCollection = this._contentService.GetContentToContentCollectionByVendorIds(sourceChildVendorString, siteId);
            if (targetContentToContentCollection.Count > 0 && sourceContentToContentCollection.Count > 0)
            {
                foreach (var sourceContentToContent in sourceContentToContentCollection)
                {
                    bool hasMatch = false;
                    foreach (var targetContentToContent in targetContentToContentCollection)
                    {
                        if (sourceContentToContent.AssociatedContentId == targetContentToContent.AssociatedContentId && sourceContentToContent.AssociatedContentType == targetContentToContent.AssociatedContentType &&
                            sourceContentToContent.AssociatedSiteId == targetContentToContent.AssociatedSiteId && sourceContentToContent.Id != targetContentToContent.Id)
                        {
                            hasMatch = true;
                            break;
                        }
                    }
                    if (!hasMatch)
                    {
                        sourceContentToContent.ContentId = targetVendor.Id;
                        this._contentService.SaveContentToContent(sourceContentToContent);
                    }
                    else
                    {
                        this._contentService.DeleteContentToContent(sourceContentToContent);
                    }
                }
            }
            else if (sourceContentToContentCollection.Count > 0)
            {
                foreach (var sourceContentToContent in sourceContentToContentCollection)
                {
                    sourceContentToContent.ContentId = targetVendor.Id;
                    this._contentService.SaveContentToContent(sourceContentToContent);
                }
            }
        }

        /// <summary>
        /// Handles the other side: links whose AssociatedContentId is the vendor. Duplicates are
        /// matched on ContentId, ContentType and AssociatedSiteId and deleted. Every other source
        /// link gets AssociatedContentId set to the target.
        /// </summary>
        private void MoveAssociatedContentToContentAssociationsToTargetVendor(Vendor targetVendor, int siteId, string sourceChildVendorString)
        {
            ContentToContentCollection targetContentToContentCollection = this._contentService.GetAssociatedContentToContentCollectionByVendorIds(targetVendor.Id.ToString(CultureInfo.InvariantCulture), siteId);
            ContentToContentCollection sourceContentToContentCollection = this._contentService.GetAssociatedContentToContentCollectionByVendorIds(sourceChildVendorString, siteId);
            if (targetContentToContentCollection.Count > 0 && sourceContentToContentCollection.Count > 0)
            {
                foreach (var sourceContentToContent in sourceContentToContentCollection)
                {
                    bool hasMatch = false;
                    foreach (var targetContentToContent in targetContentToContentCollection)
                    {
                        if (sourceContentToContent.ContentId == targetContentToContent.ContentId && sourceContentToContent.ContentType == targetContentToContent.ContentType
                            && sourceContentToContent.AssociatedSiteId == targetContentToContent.AssociatedSiteId)
                        {
                            hasMatch = true;
                            break;
                        }
                    }
                    if (!hasMatch)
                    {
                        sourceContentToContent.AssociatedContentId = targetVendor.Id;
                        this._contentService.SaveContentToContent(sourceContentToContent);
                    }
                    else
                    {
                        this._contentService.DeleteContentToContent(sourceContentToContent);
                    }
                }
            }
            else if (sourceContentToContentCollection.Count > 0)
            {
                foreach (var sourceContentToContent in sourceContentToContentCollection)
                {
                    sourceContentToContent.AssociatedContentId = targetVendor.Id;
                    this._contentService.SaveContentToContent(sourceContentToContent);
                }
            }
        }

        /// <summary>
        /// Child vendors are disabled and saved first, then the source vendor. A null collection
        /// skips the children, but the source vendor is still disabled and saved.
        /// </summary>
        private void DisableSourceVendorsByVendorIds(Vendor sourceVendor, VendorCollection sourceChildVendorCollection)
        {
            if (sourceChildVendorCollection != null)
            {
                foreach (Vendor currentVendor in sourceChildVendorCollection)
                {
                    currentVendor.Enabled = false;
                    this.SaveVendor(currentVendor);
                }
            }
            sourceVendor.Enabled = false;
            this.SaveVendor(sourceVendor);
        }

        /// <summary>
        /// Builds one entry per product URL, holding the URL row and the content locations recorded
        /// for that product URL. It makes two data calls per URL after the first query, so 3 URLs
        /// cost 7 calls in all.
        /// </summary>
        public ProductUrlInformationCollection GetProductUrlInformationList(int productId)
        {
            ProductUrlInformationCollection productUrlInformationCollection = new ProductUrlInformationCollection();

            ProductUrlCollection productUrlList = DaoFactory.CreateDao<IProductUrlDao>().GetProductUrls(productId);
            IUrlDao urlDao = DaoFactory.CreateDao<IUrlDao>();
            IContentLocationDao contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();

            foreach (ProductUrl currentProductUrl in productUrlList)
            {
                ProductUrlInformation productUrlInformation = new ProductUrlInformation();
                productUrlInformation.ProductUrl = currentProductUrl;
                productUrlInformation.Url = urlDao.GetById(currentProductUrl.UrlId);
                productUrlInformation.ModifiedLocations.AddRange(contentLocationDao.GetContentLocations(ContentType.ProductUrl, currentProductUrl.Id));
                productUrlInformationCollection.Add(productUrlInformation);
            }

            return productUrlInformationCollection;
        }

        /// <summary>
        /// Returns the product URL rows alone, without the URL or location lookups made above.
        /// </summary>
        public ProductUrlCollection GetProductUrls(int productId)
        {
            IProductUrlDao productUrlDao = DaoFactory.CreateDao<IProductUrlDao>();
            return productUrlDao.GetProductUrls(productId);
        }
    }
}
