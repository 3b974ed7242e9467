/*
 * Writes a product export into the first worksheet of a Syncfusion workbook, in a full layout and
 * a simplified one. The full layout first builds header row 1 from left to right: product columns,
 * then price currencies, search groups, specification types and actions. Each header method starts
 * at the next free column, returns the column after its last one, and fills a dictionary from an
 * id or name to its column. Product rows then start at row 2 in batches of batchSize, with prices,
 * search groups, specifications and actions written into the columns those dictionaries name, and
 * model rows follow all product rows. The simplified layout writes one click-through URL per
 * product instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using StructureMap;
using Syncfusion.XlsIO;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Web.Dto.TemplatesDownload;
using Action = MelraDex.Core.Data.Entities.Action;

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        // Repeats of ProductService.cs (the fuller copies stay there):
        //public const string CommonActionHeaderPrefix = "Parent:";
       
        //public const string SpecificationHeaderColumnPrefix = "Spec:";
        //public const string ActionHeaderPrefix = "Action-";
        //public const string SearchGroupsColumnHeaderPrefix = "SG:";
        //public const string PriceColumnHeaderPrefix = "Price:";
        //public const string ClickThoroughActionTypeHeaderPrefix = "Common:";

        //private int _parentProductNameColumnIndex;
        //public string ProductActionHeaderPrefix { get; }
        //public string ActionSortOrderHeader { get; }
        //public string ClickThroughUrlHeader { get; }
        //public string NewWindowHeader { get; }
       
        //public string DefaultAction { get; }
        //private LeadService _leadService; // repeat of ProductService.18.cs

        private void PopulateCompleteProductExcel(IEnumerable<Product> products, IWorkbook workbook, ExcelDownloadInformation excelDownloadInformation, int batchSize)
        {
            //First sheet
            IWorksheet worksheet = workbook.Worksheets[0];

            // Each map goes from a specification type id, action header name, search group id or
            // currency id to the column of its header; the header methods fill them and the row
            // writers read them, so every header must be in place before the first data row.
            Dictionary<int, int> specificationTypes = new Dictionary<int, int>();
            Dictionary<string, int> actionTypes = new Dictionary<string, int>();
            Dictionary<int, int> searchGroups = new Dictionary<int, int>();
            Dictionary<int, int> currencyTypes = new Dictionary<int, int>();
            // Models of every product are gathered here across all product batches, so model rows
            // come after the last product row rather than under their own product.
            ModelCollection models = new ModelCollection();
            // Holds the download category's own actions and is filled only when the download is
            // for a Category; it then takes third place in the action fallback for every product
            // and model.
            var actionContentInformation = new ActionContentInformationCollection();

            // Each header call starts at the index the previous one returned, so reordering these
            // calls moves whole column blocks and changes the layout of the sheet.
            var headerColumnIndex = PopulateProductColumnHeaders(worksheet);

            headerColumnIndex = PopulateItemCurrencyColumnHeaders(worksheet,
                excelDownloadInformation.ContentType, excelDownloadInformation.ContentId, currencyTypes, headerColumnIndex);

            headerColumnIndex = PopulateProductSearchGroupColumnHeader(worksheet,
                excelDownloadInformation.ContentType, excelDownloadInformation.ContentId, searchGroups, headerColumnIndex);

            // Types used by both products and models get columns here, so model rows written later
            // find their specification columns in the same map.
            headerColumnIndex = PopulateItemSpecificationColumnHeaders(worksheet,
                excelDownloadInformation.ContentType, excelDownloadInformation.ContentId, specificationTypes, headerColumnIndex,
                new List<ContentType>() {ContentType.Product, ContentType.Model}, excelDownloadInformation.SiteId);

            headerColumnIndex = PopulateActionColumnHeaders(worksheet, actionTypes, headerColumnIndex, excelDownloadInformation.SiteId);

            if (excelDownloadInformation.ContentType == ContentType.Category)
            {
                // Entries without ActionContent are dropped, so only category actions with content
                // can fill this list.
                var cateGoryActionContentInformation = _leadService.GetActionContentInformation(excelDownloadInformation.SiteId, ContentType.Category,
                        excelDownloadInformation.ContentId).Where(aci => aci.ActionContent != null);

                foreach (ActionContentInformation actionContentInfo in cateGoryActionContentInformation)
                {
                    actionContentInformation.Add(actionContentInfo);
                }
            }

            // Row 1 holds the headers, so data starts at row 2 and rowIndex always names the next
            // free row.
            int rowIndex = 2;

            var bathIdx = 0;
            // Skip and Take page through products: with batchSize 100 and 250 products the batches
            // hold items 0–99, 100–199 and 200–249, then Skip(300) yields nothing and the loop
            // ends. A batchSize of 0 gives an empty first batch, so no product or model rows are
            // written. Each Skip walks products again from its start.
            var batch = products.Skip(bathIdx).Take(batchSize);
            while (batch.Any())
            {
                // The batch ids are joined into one comma-separated string, so each lookup below
                // is one call per batch rather than one per product, and each returns a dictionary
                // keyed by product id.
                var productIdList = StringHelper.GetCommaSeparatedString(batch, p => p.Id);

                var productSearchGroups = GetSearchOptionsByProductIdList(productIdList);
                var productPrices = GetProductVendorPriceCollectionByProductIdList(productIdList);

                var contentSpecifications = GetContentSpecificationsByContentTypeContentIdList(excelDownloadInformation.ContentType, ContentType.Product,
                    excelDownloadInformation.ContentId, productIdList);

                var actionContentInformationPerProduct = _leadService.GetActionContentInformation(ContentType.Product, productIdList);

                var vendorActionContentInformationPerProduct = _leadService.GetLevelActionContentInformation(ContentType.Vendor, ContentType.Product, productIdList);

                // Stays empty when the download is for a Category, because that category's actions
                // already sit in actionContentInformation and win before this level is reached.
                var categoryActionContentInformationPerProduct = new Dictionary<int, ActionContentInformationCollection>();

                if (excelDownloadInformation.ContentType != ContentType.Category)
                {
                    categoryActionContentInformationPerProduct = _leadService.GetLevelActionContentInformation(ContentType.Category, ContentType.Product, productIdList);
                }

                // Site-level actions do not depend on the batch and are keyed by site id rather
                // than product id.
                var siteActionContentInformationPerProduct = _leadService.GetActionContentInformation(ContentType.Site, excelDownloadInformation.SiteId.ToString());

                foreach (Product product in batch)
                {
                    PopulateProductDataRow(worksheet, product, rowIndex, true);

                    // A product missing from a lookup dictionary leaves those cells blank; the
                    // ContainsKey checks keep the indexer from throwing.
                    if (productPrices.ContainsKey(product.Id))
                    {
                        PopulateProductPrices(worksheet, rowIndex, currencyTypes,
                            productPrices[product.Id]);
                    }

                    if (productSearchGroups.ContainsKey(product.Id))
                    {
                        PopulateProductSearchGroups(worksheet, rowIndex, searchGroups,
                            productSearchGroups[product.Id]);
                    }

                    if (contentSpecifications.ContainsKey(product.Id))
                    {
                        PopulateItemSpecifications(worksheet, rowIndex, specificationTypes, excelDownloadInformation.SiteId,
                            contentSpecifications[product.Id]);
                    }

                    // Starts empty so that, when no level has actions, PopulateItemActions still
                    // gets a collection rather than null.
                    ActionContentInformationCollection productActions = new ActionContentInformationCollection();

                    bool productLevel = false;

                    // Action levels are tried in order and the first match wins: product, vendor,
                    // download category, product's category, site. For example, a product with no
                    // own or vendor actions in a Category download takes that category's actions
                    // even when site actions exist. productLevel is true only for the product's
                    // own actions.
                    if (actionContentInformationPerProduct.ContainsKey(product.Id))
                    {
                        productLevel = true;

                        productActions = actionContentInformationPerProduct[product.Id];
                    }
                    else if (vendorActionContentInformationPerProduct.ContainsKey(product.Id))
                    {
                        productActions = vendorActionContentInformationPerProduct[product.Id];
                    }
                    else if (actionContentInformation.Any())
                    {
                        productActions = actionContentInformation;
                    }
                    else if (categoryActionContentInformationPerProduct.ContainsKey(product.Id))
                    {
                        productActions = categoryActionContentInformationPerProduct[product.Id];
                    }
                    else if (siteActionContentInformationPerProduct.ContainsKey(excelDownloadInformation.SiteId))
                    {
                        productActions = siteActionContentInformationPerProduct[excelDownloadInformation.SiteId];
                    }

                    PopulateItemActions(worksheet, rowIndex, actionTypes, productActions, productLevel, ContentType.Product, product.Id);

                    rowIndex++;

                    // Models are only fetched for products that report HasModel, one call per such
                    // product.
                    if (product.HasModel)
                    {
                        models.AddRange(GetModelByProductId(product.Id));
                    }
                }

                //current Batch done, gett the model
                bathIdx += batchSize;
                batch = products.Skip(bathIdx).Take(batchSize);
            }

            // Model rows are written only when _parentProductNameColumnIndex is positive, and they
            // continue directly below the last product row.
            if (rowIndex > 1 && _parentProductNameColumnIndex > 0)
            {
                bathIdx = 0;
                // Models are paged by the same batchSize; with 230 models and batchSize 100 the
                // loop runs at 0, 100 and 200, and the last batch holds 30.
                for ( ; bathIdx < models.Count; bathIdx += batchSize )
                {
                    var modelBatch = models.Skip(bathIdx).Take(batchSize);
                    var modelIdList = StringHelper.GetCommaSeparatedString(modelBatch, m => m.Id);

                    var contentSpecifications = GetContentSpecificationsByContentTypeContentIdList(excelDownloadInformation.ContentType,
                        ContentType.Model, excelDownloadInformation.ContentId, modelIdList);

                    var actionContentInformationPerModel = _leadService.GetActionContentInformation(ContentType.Model, modelIdList);

                    var vendorActionContentInformationPerModel = _leadService.GetLevelActionContentInformation(ContentType.Vendor, ContentType.Model, modelIdList);

                    var categoryActionContentInformationPerModel = new Dictionary<int, ActionContentInformationCollection>();

                    if (excelDownloadInformation.ContentType != ContentType.Category)
                    {
                        categoryActionContentInformationPerModel = _leadService.GetLevelActionContentInformation(ContentType.Category, ContentType.Model, modelIdList);
                    }

                    var siteActionContentInformationPerModel = _leadService.GetActionContentInformation(ContentType.Site, excelDownloadInformation.SiteId.ToString());

                    foreach (Model model in modelBatch)
                    {
                        // The parent product is loaded once per model so the row can carry its
                        // data.
                        PopulateModelDataRow(worksheet, model, rowIndex, GetProduct(model.ProductId));

                        if (contentSpecifications.ContainsKey(model.Id))
                        {
                            PopulateItemSpecifications(worksheet, rowIndex, specificationTypes, excelDownloadInformation.SiteId,
                                contentSpecifications[model.Id]);
                        }

                        ActionContentInformationCollection modelActions = new ActionContentInformationCollection();

                        bool modelLevel = false;

                        // Same fallback order as for products; modelLevel is true only when the
                        // model has its own actions.
                        if (actionContentInformationPerModel.ContainsKey(model.Id))
                        {
                            modelLevel = true;

                            modelActions = actionContentInformationPerModel[model.Id];
                        }
                        else if (vendorActionContentInformationPerModel.ContainsKey(model.Id))
                        {
                            modelActions = vendorActionContentInformationPerModel[model.Id];
                        }
                        else if (actionContentInformation.Any())
                        {
                            modelActions = actionContentInformation;
                        }
                        else if (categoryActionContentInformationPerModel.ContainsKey(model.Id))
                        {
                            modelActions = categoryActionContentInformationPerModel[model.Id];
                        }
                        else if (siteActionContentInformationPerModel.ContainsKey(excelDownloadInformation.SiteId))
                        {
                            modelActions = siteActionContentInformationPerModel[excelDownloadInformation.SiteId];
                        }

                        PopulateItemActions(worksheet, rowIndex, actionTypes, modelActions, modelLevel, ContentType.Model, model.Id);

                        rowIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one row per product with a single click-through URL, using the same batching and
        /// action levels as the full layout but without prices, search groups, specifications or
        /// models.
        /// </summary>
        private void PopulateSimplifiedProductExcel(IEnumerable<Product> products, IWorkbook workbook,
            ExcelDownloadInformation excelDownloadInformation, int batchSize)
        {
            //First sheet
            IWorksheet worksheet = workbook.Worksheets[0];

            // Materialised with ToList once, because the same list is filtered again for every
            // product below.
            var actionContentInformation = (excelDownloadInformation.ContentType == ContentType.Category) ?
                _leadService.GetActionContentInformation(excelDownloadInformation.SiteId, ContentType.Category,
                        excelDownloadInformation.ContentId).Where(aci => aci.ActionContent != null).ToList() 
                        : new List<ActionContentInformation>();

            PopulateSimplifiedColumnHeaders(worksheet);

            int rowIndex = 2;

            var bathIdx = 0;
            var batch = products.Skip(bathIdx).Take(batchSize);

            while (batch.Any())
            {
                var productIdList = StringHelper.GetCommaSeparatedString(batch, p => p.Id);

                var actionContentInformationPerProduct = _leadService.GetActionContentInformation(ContentType.Product, productIdList);

                var vendorActionContentInformationPerProduct = _leadService.GetLevelActionContentInformation(ContentType.Vendor, ContentType.Product, productIdList);

                var categoryActionContentInformationPerProduct = new Dictionary<int, ActionContentInformationCollection>();

                if (excelDownloadInformation.ContentType != ContentType.Category)
                {
                    categoryActionContentInformationPerProduct = _leadService.GetLevelActionContentInformation(ContentType.Category, ContentType.Product, productIdList);
                }

                var siteActionContentInformationPerProduct = _leadService.GetActionContentInformation(ContentType.Site, excelDownloadInformation.SiteId.ToString());

                foreach (Product product in batch)
                {
                    // Gathers click-through candidates from all levels in priority order, so the
                    // URL search below tries the most specific level first.
                    ActionContentInformationCollection actionContentInformationList = new ActionContentInformationCollection();

                    string url = String.Empty;

                    if (actionContentInformationPerProduct.ContainsKey(product.Id))
                    {
                        // Each level is filtered to ClickThrough and sorted by
                        // ActionContent.SortOrder on its own, so the final order is by level first
                        // and by sort order only within a level.
                        actionContentInformationList.AddRange(
                            actionContentInformationPerProduct[product.Id].ToList().Where(
                                acInfo => acInfo.Action.ActionType == ActionType.ClickThrough).OrderBy(acInfo => acInfo.ActionContent.SortOrder).ToList());
                    }

                    if (vendorActionContentInformationPerProduct.ContainsKey(product.Id))
                    {
                        actionContentInformationList.AddRange(
                            vendorActionContentInformationPerProduct[product.Id].ToList().Where(
                                acInfo => acInfo.Action.ActionType == ActionType.ClickThrough).OrderBy(acInfo => acInfo.ActionContent.SortOrder).ToList());
                    }

                    // Added for every product; it is empty unless the download is for a Category.
                    actionContentInformationList.AddRange(actionContentInformation.Where(
                        acInfo => acInfo.Action.ActionType == ActionType.ClickThrough).OrderBy(acInfo => acInfo.ActionContent.SortOrder).ToList());


                    if (categoryActionContentInformationPerProduct.ContainsKey(product.Id))
                    {
                        actionContentInformationList.AddRange(
                            categoryActionContentInformationPerProduct[product.Id].ToList().Where(
                                acInfo => acInfo.Action.ActionType == ActionType.ClickThrough).OrderBy(acInfo => acInfo.ActionContent.SortOrder).ToList());
                    }

                    if (siteActionContentInformationPerProduct.ContainsKey(excelDownloadInformation.SiteId))
                    {
                        actionContentInformationList.AddRange(
                            siteActionContentInformationPerProduct[excelDownloadInformation.SiteId].ToList().Where(
                                acInfo => acInfo.Action.ActionType == ActionType.ClickThrough).OrderBy(acInfo => acInfo.ActionContent.SortOrder).ToList());
                    }

                    //Populate the first availabe URL
                    foreach (ActionContentInformation actionContentInformationListItem in actionContentInformationList)
                    {
                        // One DAO query per candidate action per product; the first URL whose four
                        // flags pass GeoLocation.IsWorld is taken.
                        ActionUrl actionUrl = DaoFactory.CreateDao<IActionUrlDao>().GetActionUrls(ContentType.Product,
                            product.Id, actionContentInformationListItem.Action.Id).FirstOrDefault( actionUrlItem => GeoLocation.IsWorld(actionUrlItem.Flag1, actionUrlItem.Flag2, actionUrlItem.Flag3, actionUrlItem.Flag4));

                        if (actionUrl != null)
                        {
                            url = actionUrl.Url;
                            // Stops at the first action that has such a URL; without the break,
                            // later and less specific actions would overwrite it.
                            break;
                        }
                    }

                    // url stays empty when no candidate action has a matching URL, giving a blank
                    // URL cell.
                    PopulateSimplifiedProductDataRow(worksheet, product, rowIndex, url);

                    rowIndex++;
                }

                //current Batch done, gett the model
                bathIdx += batchSize;
                batch = products.Skip(bathIdx).Take(batchSize);
            }
        }

       

        /// <summary>
        /// Populate ColumnHeader
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="actionTypes"></param>
        /// <param name="headerColumnIndex"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public int PopulateActionColumnHeaders(IWorksheet worksheet, Dictionary<string, int> actionTypes, int headerColumnIndex, int siteId)
        {
            // Every action gets a block for each of these two prefixes, so the product-level and
            // common values of an action sit in separate columns.
            string[] actionHeaders = new[] { ProductActionHeaderPrefix, CommonActionHeaderPrefix};

            ActionCollection actions = _leadService.GetActionsForSite(siteId);
            // Sorting by ActionType keeps the columns of actions of one type next to each other.
            foreach (Action action in actions.OrderBy(a=>a.ActionType))
            {
                foreach (string actionHeader in actionHeaders)
                {
                    string actionName = ActionHeaderPrefix + actionHeader + action.Name;

                    // A name already present, such as a second action with the same Name, gets no
                    // new columns and shares the first one's block.
                    if (!actionTypes.ContainsKey(actionName))
                    {
                        // Only the first column of the block is recorded; the row writer is left
                        // to find the sort order and default columns from it.
                        actionTypes.Add(actionName, headerColumnIndex);

                        PopulateColumnHeader(worksheet, headerColumnIndex++, actionName);

                        PopulateColumnHeader(worksheet, headerColumnIndex++, string.Format("{0}:{1}", actionName, ActionSortOrderHeader));

                        PopulateColumnHeader(worksheet, headerColumnIndex++, string.Format("{0}:{1}", actionName, DefaultAction));

                        // Two more columns, URL and new window, come only for ClickThrough actions
                        // on the last prefix pass. For example, starting at column 10, a
                        // ClickThrough action uses 10–12 for the product prefix, 13–15 for the
                        // common prefix and 16–17 for URL and new window, and the method returns
                        // 18.
                        if (action.ActionType == ActionType.ClickThrough && actionHeaders.Last() == actionHeader)
                        {
                            string clickThroughUrlNewWindowHeader = ActionHeaderPrefix + ClickThoroughActionTypeHeaderPrefix + action.Name;
                            PopulateColumnHeader(worksheet, headerColumnIndex++, string.Format("{0}:{1}", clickThroughUrlNewWindowHeader, ClickThroughUrlHeader));

                            PopulateColumnHeader(worksheet, headerColumnIndex++, string.Format("{0}:{1}", clickThroughUrlNewWindowHeader, NewWindowHeader));
                        }
                    }
                }
            }

            return headerColumnIndex;
        }


        /// <summary>
        /// Get search options by product ID list
        /// </summary>
        /// <param name="productIdList"></param>
        /// <returns></returns>
        public Dictionary<int, SearchOptionCollection> GetSearchOptionsByProductIdList(string productIdList)
        {
            // A new DAO is created per call; the returned dictionary is keyed by product id, which
            // the row loop relies on.
            ISearchOptionDao searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
            return searchOptionDao.GetSearchOptionsByProductIds(productIdList);
        }

        /// <summary>
        /// Populate Product search grouup Header
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="contentType"></param>
        /// <param name="contentId"></param>
        /// <param name="searchGroups"></param>
        /// <param name="headerColumnIndex"></param>
        /// <returns></returns>
        public int PopulateProductSearchGroupColumnHeader(IWorksheet worksheet, ContentType contentType, int contentId, Dictionary<int, int> searchGroups, int headerColumnIndex)
        {
            SearchGroupCollection productSearchGroups = GetProductSearchGroupsByContentTypeContentIds(contentType, contentId);
            foreach (SearchGroup productSearchGroup in productSearchGroups)
            {
                // Search groups already mapped keep their first column, so a group listed twice
                // adds only one header.
                if (!searchGroups.ContainsKey(productSearchGroup.Id))
                {
                    // Maps the search group id to this column so PopulateProductSearchGroups can
                    // place each product's option in it.
                    searchGroups.Add(productSearchGroup.Id, headerColumnIndex);

                    PopulateColumnHeader(worksheet, headerColumnIndex, SearchGroupsColumnHeaderPrefix + productSearchGroup.Name);

                    headerColumnIndex++;
                }
            }

            return headerColumnIndex;
        }

        /// <summary>
        /// Get all unique searchgroups asssociated with products for a content
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public SearchGroupCollection GetProductSearchGroupsByContentTypeContentIds(ContentType contentType, int contentId)
        {
            ISearchGroupDao searchGroupDao = DaoFactory.CreateDao<ISearchGroupDao>();
            return searchGroupDao.GetProductSearchGroupsByContentTypeContentIds(contentType, contentId);
        }

        /// <summary>
        /// Populate Item Product Currency Header
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="contentType"></param>
        /// <param name="contentId"></param>
        /// <param name="currencyTypes"></param>
        /// <param name="headerColumnIndex"></param>
        /// <returns></returns>
        public int PopulateItemCurrencyColumnHeaders(IWorksheet worksheet, ContentType contentType, int contentId, Dictionary<int, int> currencyTypes, int headerColumnIndex)
        {
            CurrencyCollection currencies = new CurrencyCollection();

            // Each currency gets one price column headed by its international symbol; a currency
            // already in currencyTypes is skipped.
            foreach (Currency currency in GetProductPriceCurrencyByContentTypeContentId(contentType, contentId))
            {
                if (!currencyTypes.ContainsKey(currency.Id))
                {
                    currencyTypes.Add(currency.Id, headerColumnIndex);

                    PopulateColumnHeader(worksheet, headerColumnIndex, PriceColumnHeaderPrefix + currency.InternationalSymbol);

                    headerColumnIndex++;
                }
            }

            return headerColumnIndex;
        }

        /// <summary>
        /// Get Product price Currencies for a content
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public CurrencyCollection GetProductPriceCurrencyByContentTypeContentId(ContentType contentType, int contentId)
        {
            ICurrencyDao currencyDao = DaoFactory.CreateDao<ICurrencyDao>();

            return currencyDao.GetProductPriceCurrencyByContentTypeContentId(contentType, contentId);
        }

        /// <summary>
        /// Populate specification columnn Header
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="contentType"></param>
        /// <param name="contentId"></param>
        /// <param name="specificationTypes"></param>
        /// <param name="headerColumnIndex"></param>
        /// <param name="itemContentTypes"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public int PopulateItemSpecificationColumnHeaders(IWorksheet worksheet, ContentType contentType, int contentId, Dictionary<int, int> specificationTypes,
            int headerColumnIndex, List<ContentType> itemContentTypes, int siteId)
        {
            SpecificationTypeCollection specificationTypeCollection = GetProductSpecificationTypeCollectionByContentTypeContentId(contentType, contentId, itemContentTypes);

            // Description and quantity spec types are looked up by name for the site and get no
            // Spec column here.
            var descriptionSpecType = GetSpecificationType(siteId, "description");
            var quantitySpecType = GetSpecificationType(siteId, "quantity");

            foreach (SpecificationType specificationType in specificationTypeCollection)
            {
                if (!specificationTypes.ContainsKey(specificationType.Id))
                {
                    // A failed lookup compares as id 0, so for that name only a spec type with Id
                    // 0 would be skipped.
                    if (specificationType.Id != (descriptionSpecType?.Id ?? 0) && specificationType.Id != (quantitySpecType?.Id ?? 0))
                    {
                        specificationTypes.Add(specificationType.Id, headerColumnIndex);

                        // The header is SpecificationHeaderColumnPrefix followed by the type's
                        // SpecType.
                        string specificationHeader = SpecificationHeaderColumnPrefix + specificationType.SpecType;
                        PopulateColumnHeader(worksheet, headerColumnIndex, specificationHeader);

                        headerColumnIndex++;
                    }
                }
            }


            return headerColumnIndex;
        }

        /// <summary>
        /// Get all product specification types for a specified content
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentId"></param>
        /// <param name="itemContentTypes"></param>
        /// <returns></returns>
        public SpecificationTypeCollection GetProductSpecificationTypeCollectionByContentTypeContentId(ContentType contentType, int contentId,
            List<ContentType> itemContentTypes)
        {
            ISpecificationTypeDao specTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            SpecificationTypeCollection specificationTypeCollection = new SpecificationTypeCollection();

            // Merges the types of every requested item content type into one list, kept in
            // first-seen order.
            foreach (var itemContentType in itemContentTypes)
            {
                //Get all specification types for the given content and product
                foreach (var specType in specTypeDao.GetContentSpecificationTypeCollectionByContentTypeContentId(contentType, itemContentType, contentId))
                {
                    // Deduplicates by Id with a linear scan, so a type used by both products and
                    // models appears once.
                    if (specificationTypeCollection.FirstOrDefault(st => st.Id == specType.Id) == null)
                    {
                        specificationTypeCollection.Add(specType);
                    }
                }
            }

            return specificationTypeCollection;
        }

        /// <summary>
        /// Populate Spreadsheet Column Header
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="column"></param>
        /// <param name="header"></param>
        public void PopulateColumnHeader(IWorksheet worksheet, int column, string header)
        {
            // Headers always go in row 1; Range takes 1-based row and column numbers.
            const int headerRow = 1;

            worksheet.Range[headerRow, column].Value = header;
            worksheet.Range[headerRow, column].CellStyle.Font.Bold = true;
            // Columns is indexed from zero while Range is 1-based, hence column - 1; every header
            // column is widened to 30.
            worksheet.Columns[column - 1].ColumnWidth = 30;
        }
    }
}
