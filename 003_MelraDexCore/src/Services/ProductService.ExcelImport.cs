/*
 * Reads a product worksheet whose row 1 holds column headers and whose data starts at row 2, and
 * turns each row into a BulkProductInformation holding product fields, display status, categories,
 * specifications, action content and action URLs. UpdateProducts drives the loop and sends each
 * header to a parsing helper. Action columns also read the cells one to four columns to their
 * right for sort order, default action, click-through URL and new-window values. Per-row
 * defaultAction and productLevelAction flags are passed by ref through the action helpers and
 * checked once the row is done. The same class also writes product lists to a new workbook saved
 * under a vendor- or category-based file name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Syncfusion.XlsIO;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Web.Dto.TemplatesDownload;
using Action = MelraDex.Core.Data.Entities.Action;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Contains all the business logic for product management
    /// </summary>
    public partial class ProductService : ServiceBase, IProductService
    {
        #region private methods

        #region Bulk Product change

        /// <summary>
        /// Gets the product URL information.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="urlLink">The URL link.</param>
        /// <param name="urlCaption">The URL caption.</param>
        /// <returns></returns>
        private ProductUrlInformation GetProductUrlInformation(Product product, string urlLink, string urlCaption)
        {
            ProductUrlInformation productUrlInformation = null;
            // Loads every URL already linked to the product, so that the branches below decide
            // whether to create a record, reuse one, or leave URLs alone.
            ProductUrlCollection productUrls = DaoFactory.CreateDao<IProductUrlDao>().GetProductUrls(product.Id);

            // A new URL record is made only when the product has none and the sheet gives a link.
            // If exactly one URL exists and its four country flags mean world-wide, that one is
            // reused. In every other case (several URLs, or one regional URL) the method returns
            // null and the product's URLs are not touched by this import.
            if (productUrls.Count == 0 && !String.IsNullOrEmpty(urlLink))
            {
                productUrlInformation = GetNewProductUrlInformation(product);
            }
            else if (productUrls.Count == 1 && GeoLocation.IsWorld(productUrls[0].CountryFlag1, productUrls[0].CountryFlag2, productUrls[0].CountryFlag3, productUrls[0].CountryFlag4))
            {
                Url url = DaoFactory.CreateDao<IUrlDao>().GetById(productUrls[0].UrlId);
                productUrlInformation = new ProductUrlInformation();
                productUrlInformation.Url = url;
                productUrlInformation.ProductUrl = productUrls[0];
            }

            // Runs for both the new and the reused record: the sheet's caption and link replace
            // the stored values even when the cells are empty, so an empty link cell over an
            // existing world URL blanks its text.
            if (productUrlInformation != null)
            {
                productUrlInformation.Url.UrlName = urlCaption;
                productUrlInformation.Url.UrlText = urlLink;
            }

            return productUrlInformation;
        }

        /// <summary>
        /// Gets the action information.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="header">The header.</param>
        /// <param name="data">The data.</param>
        /// <param name="deletedContentActions">The deleted content actions</param>
        /// <param name="defaultAction">if set to <c>true</c> [default action].</param>
        /// <param name="productLevelAction">if set to <c>true</c> [product level action].</param>
        /// <param name="leadService">The lead service</param>
        /// <param name="siteId">The site id</param>
        /// <returns></returns>
        private ActionInformation GetActionInformation(Product product, IWorksheet worksheet,
            int row, int column, string header, string data, ref ActionContentCollection deletedContentActions,
            ref bool defaultAction, ref bool productLevelAction, LeadService leadService, int siteId)
        {
            ActionInformation actionInformation = null;
            // The header with the general action prefix removed gives the action name, possibly
            // still carrying a product or common sub-prefix. Replace removes every occurrence of
            // the prefix text, not only the leading one.
            var actionName = header.Replace(ActionHeaderPrefix, string.Empty);
            var actionType = ContentType.None;
            // Product-prefixed headers become product-level action columns. Every other action
            // header is treated as a common action, with the common prefix stripped.
            if (actionName.StartsWith(ProductActionHeaderPrefix, StringComparison.OrdinalIgnoreCase))
            {
                actionType = ContentType.Product;
                actionName = actionName.Replace(ProductActionHeaderPrefix, string.Empty);
            }
            else
            {
                actionType = ContentType.None;
                actionName = actionName.Replace(CommonActionHeaderPrefix, string.Empty);
            }

            // The action is looked up by its name within the site. When no action matches, the
            // method returns null and UpdateProducts skips the column entirely.
            Action action = leadService.GetAction(siteId, actionName);

            if (action != null)
            {
                actionInformation = new ActionInformation();
                actionInformation.Action = action;

                // Only a product-level column with a non-empty cell creates or updates action
                // content. Setting productLevelAction here makes UpdateProducts require a default
                // action for the whole row.
                if (!String.IsNullOrEmpty(data) && actionType == ContentType.Product)
                {
                    productLevelAction = true;
                    actionInformation.ActionContent = GetContentAction(product, action, worksheet, data, row,
                        column, ref deletedContentActions, ref defaultAction, leadService);
                }

                // URL data is read for common actions, or for product actions that produced
                // content. A product column with an empty cell therefore yields action information
                // with neither content nor URL. Only click-through actions carry a URL.
                if (actionInformation.ActionContent != null || actionType == ContentType.None)
                {
                    if (action.ActionType == ActionType.ClickThrough)
                    {
                        PopulateActionUrl(actionInformation, product, action, worksheet, row, column);
                    }
                }
            }

            return actionInformation;
        }

        /// <summary>
        /// Gets the content action.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="action">The action.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="data">The data.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="deletedContentActions">The deleted content action</param>
        /// <param name="defaultAction">if set to <c>true</c> [default action].</param>
        /// <param name="leadService">The lead service</param>
        /// <returns></returns>
        private ActionContent GetContentAction(Product product, Action action, IWorksheet worksheet,
            string data, int row, int column, ref ActionContentCollection deletedContentActions, ref bool defaultAction,
            LeadService leadService)
        {
            // Starts from the product's existing content record for this action, if there is one,
            // so that sheet values update it rather than duplicate it.
            ActionContent actionContent = leadService.GetActionContent(ContentType.Product, product.Id, action.Id);

            if (!String.IsNullOrEmpty(data))
            {
                if (actionContent == null)
                {
                    // New content is created enabled by default. It keeps that state unless the
                    // cell parses as a boolean.
                    actionContent = new ActionContent();
                    actionContent.ActionId = action.Id;
                    actionContent.ContentType = ContentType.Product;
                    actionContent.ContentId = product.Id;
                    actionContent.Enabled = true;
                }

                bool enabled;
                // Boolean.TryParse accepts "true" or "false" in any letter case. Other text, such
                // as "1" or "yes", leaves Enabled as it was.
                if (Boolean.TryParse(data, out enabled))
                {
                    actionContent.Enabled = enabled;
                }

                // The sort order is read from the next column, but only when that column's header
                // is the sort-order header. A non-numeric value there is ignored and the existing
                // SortOrder is kept.
                if (worksheet.Range[1, column + 1].Value == ActionSortOrderHeader)
                {
                    int sortOrder = 0;
                    if (int.TryParse(worksheet.Range[row, column + 1].Value, out sortOrder))
                    {
                        actionContent.SortOrder = sortOrder;
                    }
                }

                // The default-action flag sits two columns to the right and, like sort order, is
                // only read when its header matches.
                if (worksheet.Range[1, column + 2].Value == DefaultAction)
                {
                    bool isDefaultAction = false;
                    if (Boolean.TryParse(worksheet.Range[row, column + 2].Value, out isDefaultAction))
                    {
                        actionContent.DefaultAction = isDefaultAction;
                        // defaultAction is shared by ref across every action column of the same
                        // row. A second column marked as default therefore throws, and the message
                        // names the product.
                        if (defaultAction && isDefaultAction)
                        {
                            throw new MelraDexException("The product with id: " + product.Id + " already have a" +
                                                                " default action.");
                        }

                        // This check relies on Enabled having already been set from this column's
                        // cell above. A cell of "false" next to a default flag of "true" throws.
                        if (isDefaultAction && !actionContent.Enabled)
                        {
                            throw new MelraDexException("The default action is not enabled in product id " +
                                                                product.Id);
                        }

                        // Records that this row now has a default action. Both the duplicate check
                        // above and the final check in UpdateProducts read this flag.
                        if (isDefaultAction)
                        {
                            defaultAction = true;
                        }
                    }
                }
            }
            else if (actionContent != null)
            {
                // When the cell is empty, an existing content record is queued for deletion as a
                // clone, and null is returned so that it is not saved again.
                deletedContentActions.Add(actionContent.Clone());
                actionContent = null;
            }

            return actionContent;
        }

        /// <summary>
        /// Populates the action URL.
        /// </summary>
        /// <param name="actionInformation">The action information.</param>
        /// <param name="product">The product.</param>
        /// <param name="action">The action.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        private void PopulateActionUrl(ActionInformation actionInformation, Product product, Action action,
            IWorksheet worksheet, int row, int column)
        {
            //World URL
            string url = string.Empty;
            
            // The click-through URL lives three columns to the right of the action column and is
            // read only when that column's header matches. Otherwise url stays empty.
            if (worksheet.Range[1, column + 3].Value == ClickThroughUrlHeader)
            {
                url = worksheet.Range[row, column + 3].Value;
            }

            // Existing action URLs for this product and action decide which of the three branches
            // below applies.
            ActionUrlCollection actionUrls =
                DaoFactory.CreateDao<IActionUrlDao>().GetActionUrls(ContentType.Product, product.Id, action.Id);

            // With no stored URL and a non-empty cell, a new world-wide URL is built. All four
            // flags are set to Int64.MaxValue, the same pattern the multi-URL branch looks for as
            // the world entry. The URL is also placed in the default region so that it has a
            // location.
            if (actionUrls.Count == 0 && !String.IsNullOrEmpty(url))
            {
                //Value of 2 means product.
                ActionUrl actionUrl = new ActionUrl();
                actionUrl.ActionId = action.Id;
                actionUrl.ContentTypeId = 2;
                actionUrl.ContentId = product.Id;
                actionUrl.Enabled = true;
                actionUrl.Flag1 = Int64.MaxValue;
                actionUrl.Flag2 = Int64.MaxValue;
                actionUrl.Flag3 = Int64.MaxValue;
                actionUrl.Flag4 = Int64.MaxValue;
                actionInformation.ActionUrl = actionUrl; 

                Region region = DaoFactory.CreateDao<IRegionDao>().GetDefaultRegion();

                ContentLocation actionUrlLocation = new ContentLocation();
                actionUrlLocation.ContentType = ContentType.ActionUrl;
                actionUrlLocation.LocationType = LocationType.Region;
                actionUrlLocation.LocationId = region.Id;
                actionUrlLocation.SiteId = product.SiteId;
                actionUrlLocation.Enabled = true;
                actionInformation.ActionUrlLocations.Add(actionUrlLocation);
            }
            else if (actionUrls.Count == 1 && GeoLocation.IsWorld(actionUrls[0].Flag1, actionUrls[0].Flag2, actionUrls[0].Flag3,
                     actionUrls[0].Flag4))
            {
                actionInformation.ActionUrl = actionUrls[0];
            }
            else if (actionUrls.Count > 1 && url != "Customized" && !String.IsNullOrEmpty(url))
            {
                ActionUrl actionUrlWorldEntry = actionUrls.FirstOrDefault(
                    a => a.Flag1 == Int64.MaxValue && a.Flag2 == Int64.MaxValue &&
                         a.Flag3 == Int64.MaxValue && a.Flag4 == Int64.MaxValue);    

                if (actionUrlWorldEntry != null)
                {
                    actionInformation.ActionUrl = actionUrlWorldEntry;
                }
            }  
            
            // Whichever branch chose the URL, the cell value replaces its Url. In the
            // single-world-URL branch this value may be empty.
            if (actionInformation.ActionUrl != null)
            {
                actionInformation.ActionUrl.Url = url;

                bool newWindow;
                // The new-window flag is taken from the column four to the right, and only when
                // both the header matches and the cell parses as a boolean.
                if (worksheet.Range[1, column + 4].Value == NewWindowHeader && Boolean.TryParse(worksheet.Range[row, column + 4].Value, out newWindow))
                {
                    actionInformation.ActionUrl.NewWindow = newWindow;
                }
            }
        }

        /// <summary>
        /// Validates the specification.
        /// </summary>
        /// <param name="specType">Type of the spec.</param>
        /// <param name="specValue">The spec value.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        private void ValidateSpecification(SpecificationType specType, String specValue, int row, int column)
        {
            // Specification types without a validation expression accept any value.
            if (!String.IsNullOrEmpty(specType.ValidationExpression))
            {
                // A mismatch aborts the import with a message naming the sheet row, the column and
                // the expression, so the user can find the failing cell.
                if (!ValidateRegex(specType.ValidationExpression, specValue))
                {
                    StringBuilder errBuilder = new StringBuilder();
                    errBuilder.Append("Error in excel sheet row ");
                    errBuilder.Append(row.ToString(CultureInfo.InvariantCulture));
                    errBuilder.Append(" column ");
                    errBuilder.Append(column.ToString(CultureInfo.InvariantCulture));
                    errBuilder.Append(". Specification value does not match the regular expression : ");
                    errBuilder.Append(specType.ValidationExpression);
                    throw new MelraDexException(errBuilder.ToString());
                }
            }
        }

        /// <summary>
        /// Validates the input with the given regular expression pattern.
        /// </summary>
        /// <param name="pattern">Input validation pattern</param>
        /// <param name="input">The input string</param>
        /// <returns>True, if the input is valid; false otherwise</returns>
        private bool ValidateRegex(String pattern, String input)
        {
            // A new Regex is compiled for each call. An invalid pattern throws ArgumentException,
            // and a null input throws ArgumentNullException. IsMatch succeeds on a match anywhere
            // in the input, so the pattern \d+ accepts "abc123" unless the expression is anchored
            // with ^ and $.
            Regex regEx = new Regex(pattern);
            return regEx.IsMatch(input);
        }

        /// <summary>
        /// Updates the products.
        /// </summary>
        /// <param name="products">The products.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="siteId">The site id</param>
        /// <param name="contentType">Type of the content being updated</param>
        private void UpdateProducts(ProductCollection products, IWorksheet worksheet, int siteId, ContentType contentType)
        {
            // Row 1 holds the headers, so data rows start at 2. Syncfusion ranges are 1-based.
            var startRow = 2;
            var bulkProductInformationCollection = new BulkProductInformationCollection();
            LeadService leadService = ServiceFactory.CreateService<LeadService>();
            // Rows are read until the first row whose column 1 is empty, so a blank row in the
            // middle ends the import early.
            while (!String.IsNullOrEmpty(worksheet.Range[startRow, 1].Value))
            {
                // Every variable below is per-row state and is reset for each row. The two flags
                // and deletedContentActions are passed by ref into the action helpers.
                bool defaultAction = false;
                bool productLevelAction = false;
                int column = 1;
                var header = worksheet.Range[1, column].Value.Trim();
                var productInfo = new BulkProductInformation();
                var product = (Product) null;
                var urlName = string.Empty;
                var urlLink = string.Empty;
                ActionContentCollection deletedContentActions = new ActionContentCollection();
                
                // Columns are read until the first empty header cell. Columns after a gap in the
                // header row are never read.
                while (!String.IsNullOrEmpty(header))
                {
                    var data = worksheet.Range[startRow, column].Value.Trim();
                    // Headers are compared exactly and case-sensitively after trimming. A header
                    // that matches no case and has no known prefix is silently ignored.
                    switch (header)
                    {
                        // product stays null until this column is read. The product id column must
                        // therefore come before any column that reads or sets product fields.
                        case ProductIdHeader:
                            product = GetProduct(products, startRow, column, data);
                            break;
                        case ProductNameHeader:
                            product.Name = GetProductName(product, startRow, column, data);
                            break;
                        case CatalogNumberHeader:
                            product.CatalogNumber = data;
                            break;
                        case UrlNameHeader:
                            urlName = data;
                            break;
                        case UrlHeader:
                            urlLink = data;
                            break;
                        case CategoryIdHeader:
                            // Category ids are applied only for vendor imports, and only when the
                            // cell has data. For other content types the column is ignored.
                            if (contentType == ContentType.Vendor && !String.IsNullOrEmpty(data))
                            {
                                productInfo.ProductCategories = GetProductCategories(product, startRow, column, data, CategoryIdHeader);
                            }
                            break;
                        case "Enabled":
                            product.Enabled = GetProductEnabled(product, data);
                            break;
                        case StartDateHeader:
                            productInfo.ProductDisplayStatus.StartDate = GetProductDisplayStatusDates(product, startRow, column, data, StartDateHeader);
                            break;
                        case EndDateHeader:
                            productInfo.ProductDisplayStatus.EndDate = GetProductDisplayStatusDates(product, startRow, column, data, EndDateHeader);
                            break;
                        case FeaturedProductStatusHeader:
                            // An empty featured status cell keeps NewRank unset instead of going
                            // through the parser, which would reject an empty value.
                            if (String.IsNullOrEmpty(data)) break;
                            productInfo.ProductDisplayStatus.NewRank = GetProductDisplayStatusRank(product, startRow, column, data, FeaturedProductStatusHeader);
                            break;
                        // The featured search rank and the product search rank share one parser,
                        // so both must be 1 to 100, or empty or "Customized", which give 0.
                        case FeaturedSearchRank:
                            productInfo.ProductDisplayStatus.SearchRank = GetProductSearchRank(product, startRow, column, data);
                            break;
                        case SearchRankHeader:
                            product.SearchRank = GetProductSearchRank(product, startRow, column, data);
                            break;
                        case ProductRankHeader:
                            product.Rank = GetProductRank(product, startRow, column, data);
                            break;
                    default:
                        //if it is a specification column
                        if (header.StartsWith(SpecificationHeaderColumnPrefix, StringComparison.OrdinalIgnoreCase))
                        {
                            // Each specification column with a value is parsed on its own. Null
                            // results, presumably for empty or skipped values, are not collected.
                            Specification specification = GetSpecification(product, startRow, column, header, data);

                            if (specification != null)
                            {
                                productInfo.Specifications.Add(specification);
                            }
                        }
                        //if it is an action column
                        else if (header.StartsWith(ActionHeaderPrefix, StringComparison.OrdinalIgnoreCase))
                        {
                            // The action helper may set defaultAction and productLevelAction and
                            // add records to deletedContentActions for this row.
                            ActionInformation actionInformation = GetActionInformation(product,
                            worksheet, startRow, column, header, data, ref deletedContentActions, ref defaultAction,
                            ref productLevelAction, leadService, siteId);


                            if (actionInformation != null)
                            {
                                if (actionInformation.ActionContent != null)
                                {
                                    productInfo.ContentActions.Add(actionInformation.ActionContent);
                                }

                                ContentActionUrlInformation productActionInformation = new ContentActionUrlInformation();
                                productActionInformation.Action = actionInformation.Action;
                                bool actionInfoExisting = false;
                                ActionUrlInformation actionUrlInfo = null;

                                // Looks through the URL information already collected for this row
                                // for one with the same action id. Several columns can name the
                                // same action, and only one URL entry per action is kept.
                                foreach (ContentActionUrlInformation ctActionInformation in productInfo.ContentActionUrlInformationList)
                                {
                                    actionUrlInfo = ctActionInformation.ActionUrlInformationList.FirstOrDefault(a => a.ActionUrl.ActionId == actionInformation.Action.Id);
                                    if(actionUrlInfo != null)
                                    {
                                        actionInfoExisting = true;
                                        break;
                                    }
                                }
                                // The first column that brings a URL for this action adds a new
                                // entry, together with any new region locations built for a fresh
                                // world URL.
                                if (actionInformation.ActionUrl != null && !actionInfoExisting)
                                {
                                    ActionUrlInformation actionUrlInformation = new ActionUrlInformation();
                                    actionUrlInformation.ActionUrl = actionInformation.ActionUrl;
                                    if (actionInformation.ActionUrlLocations.Count > 0)
                                    {
                                        actionUrlInformation.UpdatedLocations.AddRange(
                                            actionInformation.ActionUrlLocations);
                                    }
                                    productActionInformation.ActionUrlInformationList.Add(actionUrlInformation);
                                    productInfo.ContentActionUrlInformationList.Add(productActionInformation);
                                }
                                else if (actionInformation.ActionUrl != null && actionInfoExisting)
                                {
                                    // productLevelAction becomes true once any product-level
                                    // column in the row had data, not necessarily this one. In
                                    // that case a later non-empty URL overwrites the earlier one.
                                    // Otherwise a later URL only fills an entry whose URL is still
                                    // empty.
                                    if (productLevelAction && !string.IsNullOrEmpty(actionInformation.ActionUrl.Url))
                                    {
                                        //UPLOADING SAME URL FOR ALL PRODUCTS IN THE PRODUCT ENTITY
                                        actionUrlInfo.ActionUrl.Url = actionInformation.ActionUrl.Url;
                                    }
                                    else if (!string.IsNullOrEmpty(actionInformation.ActionUrl.Url) && string.IsNullOrEmpty(actionUrlInfo.ActionUrl.Url))
                                    {
                                        actionUrlInfo.ActionUrl.Url = actionInformation.ActionUrl.Url;
                                    }
                                    
                                }

                            }
                        }
                        break;
                    }
                    // Moves to the next column and reads its header. This header is checked by the
                    // loop condition above.
                    header = worksheet.Range[1, ++column].Value.Trim();
                }

                // Any product-level action content in the row requires one of those columns to be
                // marked as the default action, otherwise the whole import stops.
                if (productLevelAction && !defaultAction)
                {
                    throw new MelraDexException("There is no default action specified for product id: " +
                                                        product.Id + " in the product level.");
                }

                // Marks the product so its search content is rebuilt after the update.
                product.SearchContentModified = true;

                productInfo.Product = product;
                // The URL is resolved only after all columns are read, so the URL name and link
                // columns can appear in any order.
                productInfo.UrlInformation = GetProductUrlInformation(product, urlLink, urlName);
                productInfo.DeletedContentActions.AddRange(deletedContentActions);

                // Both checks return true or throw, so a row that reaches the batch has passed
                // them. A throw stops the loop before the batch update, and no row is saved.
                if (CheckForStartAndEndDates(productInfo, startRow) && CheckForFeaturedData(productInfo))
                {
                    bulkProductInformationCollection.Add(productInfo);
                }

                
                startRow++;
            }

            // All rows are saved in one call after the whole sheet has been parsed and validated.
            UpdateBulkProductInformation(bulkProductInformationCollection);
        }

       public bool CheckDisplayStatusDelete(DateTime? dateValue)
        {
            // Returns true when no date is given, for example a null start date gives true and any
            // set date gives false.
            bool isDelete = true;
            if (dateValue != null)
            {
                isDelete = false;
            }

            return isDelete;
        }

        /// <summary>
        /// Checks for start and end dates.
        /// </summary>
        /// <param name="productInfo">The product info.</param>
        /// <param name="row">The row.</param>
        private bool CheckForStartAndEndDates(BulkProductInformation productInfo, int row)
        {
            bool isValid = true;
            // When both dates are set, equal dates pass, because only a start later than the end
            // throws. The nested repeat of the null check has no further effect.
            if (productInfo.ProductDisplayStatus.StartDate != null && productInfo.ProductDisplayStatus.EndDate != null)
            {
                if (productInfo.ProductDisplayStatus.StartDate != null && productInfo.ProductDisplayStatus.EndDate != null)
                {
                    if (productInfo.ProductDisplayStatus.StartDate > productInfo.ProductDisplayStatus.EndDate)
                    {
                        isValid = false;
                        throw new MelraDexException("End date should be greater than start date for product id: " + 
                            productInfo.Product.Id + ", at excel sheet row: " + row);                            
                    }
                }                                
            }
            else if(productInfo.ProductDisplayStatus.StartDate == null && productInfo.ProductDisplayStatus.EndDate == null)
            {
                isValid = true;
            }
            else if (productInfo.ProductDisplayStatus.StartDate == null)
            {
                isValid = false;
                throw new MelraDexException("Start date cannot be empty for product id: " +
                    productInfo.Product.Id + ", at excel sheet row: " + row);                            
            }        
            else if (productInfo.ProductDisplayStatus.EndDate == null)
            {
                isValid = false;
                throw new MelraDexException("End date cannot be empty for product id: " +
                    productInfo.Product.Id + ", at excel sheet row: " + row);                            
            }
            return isValid;
        }
        
        /// <summary>
        /// Checks for featured data.
        /// </summary>
        /// <param name="productInfo">The product info.</param>
        private bool CheckForFeaturedData(BulkProductInformation productInfo)
        {
            bool isValid = true;
            // The rank rule applies only when both display dates are set. A dated display needs a
            // New Rank or a non-zero search rank, and 0 is what the search rank parser returns for
            // empty or "Customized" cells.
            if (productInfo.ProductDisplayStatus.EndDate != null)
            {
                if (productInfo.ProductDisplayStatus.StartDate != null)
                {
                    if (productInfo.ProductDisplayStatus.NewRank == null && productInfo.ProductDisplayStatus.SearchRank == 0)
                    {
                        String message
                            = "Please select at least a New Rank or a Search Rank for product ID: " +
                              productInfo.Product.Id;

                        isValid = false;
                        throw new MelraDexException(message);
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Gets the product rank.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="columnData">The column data.</param>
        private int GetProductRank(Product product, int row, int column, String columnData)
        {            
            // An empty cell keeps the product's current rank.
            int rank = product.Rank;
            if (!String.IsNullOrEmpty(columnData))
            {
                try
                {
                    // Enum.Parse ignores case and also accepts numeric strings, including numbers
                    // that name no Rank member. Any parse failure is replaced by a message giving
                    // the row, column and product.
                    rank = (int) Enum.Parse(typeof(Rank), columnData, true);
                }
                catch (Exception)
                {
                    StringBuilder errBuilder = new StringBuilder();
                    errBuilder.Append("Error in excel sheet row ");
                    errBuilder.Append(row.ToString(CultureInfo.InvariantCulture));
                    errBuilder.Append(" column ");
                    errBuilder.Append(column.ToString(CultureInfo.InvariantCulture));
                    errBuilder.Append(".Invalid product rank value in product ID : ");
                    errBuilder.Append(product.Id);
                    throw new MelraDexException(errBuilder.ToString());
                }
            }

            return rank;
        }


        /// <summary>
        /// Gets the product search rank.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="columnData">The column data.</param>
        private double GetProductSearchRank(Product product, int row, int column, String columnData)
        {
            // An empty cell returns 0, not the product's current search rank, so an empty column
            // overwrites the stored value with 0.
            double searchRank = 0;

            if (!String.IsNullOrEmpty(columnData))
            {
                // TryParse uses the current culture, so decimal separators follow the server's
                // settings.
                if (double.TryParse(columnData, out searchRank))
                {
                    // Bounds are inclusive: 1 and 100 pass, while 0.5 or 101 throw.
                    if (1 > searchRank || 100 < searchRank)
                    {
                        StringBuilder errBuilder = new StringBuilder();
                        errBuilder.Append("Error in excel sheet row ");
                        errBuilder.Append(row.ToString(CultureInfo.InvariantCulture));
                        errBuilder.Append(" column ");
                        errBuilder.Append(column.ToString(CultureInfo.InvariantCulture));
                        errBuilder.Append(". Featured product search rank should be between 1 - 100 for product with id : ");
                        errBuilder.Append(product.Id);
                        throw new MelraDexException(errBuilder.ToString());
                    }
                }
                else
                {
                    // "Customized" is the only non-numeric text accepted. TryParse has already set
                    // searchRank to 0, so 0 is returned for it.
                    if (columnData != "Customized")
                    {
                        StringBuilder errBuilder = new StringBuilder();
                        errBuilder.Append("Error in excel sheet row ");
                        errBuilder.Append(row.ToString(CultureInfo.InvariantCulture));
                        errBuilder.Append(" column ");
                        errBuilder.Append(column.ToString(CultureInfo.InvariantCulture));
                        errBuilder.Append(". Featured product search rank value wrong for product with id : ");
                        errBuilder.Append(product.Id);
                        throw new MelraDexException(errBuilder.ToString());
                    }
                }
            }

            return searchRank;
        }

        /// <summary>
        /// Gets the product display status rank.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="columnData">The column data.</param>
        /// <param name="columnHeader">The column header.</param>
        private Rank? GetProductDisplayStatusRank(Product product, int row, int column,
            String columnData, String columnHeader)
        {
            // "Customized" maps to null, which leaves no New Rank, and CheckForFeaturedData then
            // requires a search rank instead.
            Rank? productStatusRank = null;
            try
            {
                if (columnData != "Customized")
                {
                    productStatusRank = (Rank?)Enum.Parse(typeof(Rank), columnData, true);
                    // Enum.Parse turns a number such as "99" into a Rank even when no member has
                    // that value. GetName returns null for it, so the throw here rejects undefined
                    // numbers. The catch below replaces this and any parse error with a row and
                    // column message.
                    if (String.IsNullOrEmpty(Enum.GetName(typeof(Rank), productStatusRank)))
                    {
                        throw new MelraDexException();
                    }
                }
                else
                {
                    productStatusRank = null;
                }
            }
            catch (Exception)
            {
                StringBuilder errBuilder = new StringBuilder();
                errBuilder.Append("Error in excel sheet row ");
                errBuilder.Append(row.ToString(CultureInfo.InvariantCulture));
                errBuilder.Append(" column ");
                errBuilder.Append(column.ToString(CultureInfo.InvariantCulture));
                errBuilder.Append(". Invalid " + columnHeader + " value in product ID : ");
                errBuilder.Append(product.Id);
                throw new MelraDexException(errBuilder.ToString());
            }

            return productStatusRank;
        }
        
        /// <summary>
        /// Gets the featured status dates.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="data">The data.</param>
        private DateTime? GetProductDisplayStatusDates(Product product, int row, int column,
            String data, String columnHeader)
        {
            //Check if "Customized" in product grid - then put null value in the database.
            DateTime? dateContent = null;
            // Empty cells and "Customized" both give null. CheckForStartAndEndDates cannot tell
            // these apart.
            DateTime date = new DateTime();
            if (!String.IsNullOrEmpty(data))
            {
                // DateTime.TryParse uses the current culture, so the same text can be read
                // differently, or rejected, on servers with other regional settings.
                if (DateTime.TryParse(data, out date))
                {
                    dateContent = date;
                }
                else if (data == "Customized")
                {
                    dateContent = null;
                }
                else
                {
                    StringBuilder errBuilder = new StringBuilder();
                    errBuilder.Append("Error in excel sheet row ");
                    errBuilder.Append(row.ToString(CultureInfo.InvariantCulture));
                    errBuilder.Append(" column ");
                    errBuilder.Append(column.ToString(CultureInfo.InvariantCulture));
                    errBuilder.Append(". Invalid " + columnHeader + " value in product ID : ");
                    errBuilder.Append(product.Id);
                    throw new MelraDexException(errBuilder.ToString());
                }
            }

            return dateContent;
        }
        /// <summary>
        /// Gets the product enabled. If enabeld = 0, then product disabled = true.
        /// If enabled  = 1, then product disabled = false.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="columnData">The column data.</param>
        /// <returns></returns>
        private bool GetProductEnabled(Product product, String columnData)
        {
            // Only the exact strings "1" and "0" change the flag. Any other value, including
            // "true" or "false", keeps the product's current state.
            bool enabled = product.Enabled;
            if (!String.IsNullOrEmpty(columnData))
            {
                if (columnData == "1")
                {
                    enabled = true;
                }
                else if (columnData == "0")
                {
                    enabled = false;
                }
            }

            return enabled;
        }

        /// <summary>
        /// Gets the product categories.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="data">The data.</param>
        /// <param name="columnHeader">The column header.</param>
        private ProductCategoryCollection GetProductCategories(Product product, int row,
            int column, String data, String columnHeader)
        {
            ProductCategory productCategory = new ProductCategory();
            
            ProductCategoryCollection productCatergories = new ProductCategoryCollection();

            // A cell such as "3, 5" gives "3" and " 5". int.TryParse allows surrounding
            // whitespace, so both parse. An empty item, as in "3,,5", fails and throws.
            var categories = new List<string>(data.Split(','));

            foreach (String categoryValue in categories)
            {
                int categoryId;
                if (int.TryParse(categoryValue, out categoryId))
                {
                    // Existing links are added only if they were disabled and get re-enabled here.
                    // Links that are already enabled are left out of the result, so the collection
                    // holds only changes.
                    productCategory = _categoryService.GetByProductIdAndCategoryId(product.Id, categoryId);

                    if (productCategory != null)
                    {
                        //Enable if the product category is not enabled.
                        if (!productCategory.Enabled)
                        {
                            productCategory.Enabled = true;
                            productCatergories.Add(productCategory);
                        }
                    }
                    else
                    {
                        // An id with no existing link must name a real category. A new link to it
                        // is created enabled, and an unknown id stops the import.
                        Category category = _categoryService.GetById(categoryId);

                        if (category != null)
                        {
                            productCategory = new ProductCategory();
                            productCategory.ProductId = product.Id;
                            productCategory.CategoryId = categoryId;
                            productCategory.Enabled = true;
                            productCatergories.Add(productCategory);
                        }
                        else
                        {                          
                            StringBuilder errBuilder = new StringBuilder();
                            errBuilder.Append("Error in excel sheet row ");
                            errBuilder.Append(row.ToString(CultureInfo.InvariantCulture));
                            errBuilder.Append(" column ");
                            errBuilder.Append(column.ToString(CultureInfo.InvariantCulture));
                            errBuilder.Append(". category Id : ");
                            errBuilder.Append(categoryId);
                            errBuilder.Append(" does not exist.");
                            
                            throw new MelraDexException(errBuilder.ToString());
                        }
                    }
                }
                else
                {
                    // The message quotes the whole cell, not only the item that failed, so "3,x"
                    // reports "3,x".
                    StringBuilder errBuilder = new StringBuilder();
                    errBuilder.Append("Error in excel sheet row ");
                    errBuilder.Append(row.ToString(CultureInfo.InvariantCulture));
                    errBuilder.Append(" column ");
                    errBuilder.Append(column.ToString(CultureInfo.InvariantCulture));
                    errBuilder.Append(". Invalid " + columnHeader + " value in category Id : ");
                    errBuilder.Append(data);
                    throw new MelraDexException(errBuilder.ToString());
                }
            }
            // Categories on the product that the cell does not list are not touched here. The
            // collection only adds or re-enables links.
            return productCatergories;
        }
        #endregion

        /// <summary>
        /// Gets the excel version.
        /// </summary>
        /// <param name="format">The format of the Excel doc</param>
        public ExcelVersion GetExcelVersion(ExcelFormat format)
        {
            // Every format other than Xlsx produces the legacy 97-2003 binary version.
            ExcelVersion ver = ExcelVersion.Excel97to2003; //default

            if (format == ExcelFormat.Xlsx)
            {
                ver = ExcelVersion.Excel2007;
            }            
            return ver;
        }

        /// <summary>
        /// Populates the product excel.
        /// </summary>
        /// <param name="products">The products.</param>
        /// <param name="excelDownloadInformation">The excel download information.</param>
        /// <param name="isSchedulerServiceCall">Flag for Scheduler Service Call.</param>
        /// <param name="batchSize">The batch size.</param>
        private string PopulateProductExcel(IEnumerable<Product> products, ExcelDownloadInformation excelDownloadInformation, 
            bool isSchedulerServiceCall, int batchSize = 500)
        {
            // The ExcelEngine is disposed when the using block ends, so the workbook must be saved
            // inside the block, as below.
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IWorkbook workbook = excelEngine.Excel.Workbooks.Create();
                // The version is set before populating, so both layouts are written for the chosen
                // format.
                workbook.Version = GetExcelVersion(excelDownloadInformation.ExcelFormat);

                // The simplified flag decides which of the two layouts fills the workbook. Both
                // get the same batch size, 500 by default.
                if(excelDownloadInformation.IsSimplified)
                {
                    PopulateSimplifiedProductExcel(products, workbook, excelDownloadInformation, batchSize);
                }
                else
                {
                    PopulateCompleteProductExcel(products, workbook, excelDownloadInformation, batchSize);
                }

                String templateFilePath = String.Empty;

                if (excelDownloadInformation.ContentType == ContentType.Vendor)
                {
                    // Vendor names are read from a new ProductService instance made through the
                    // factory, not from this one.
                    Vendor vendor = ServiceFactory.CreateService<ProductService>().GetVendor(excelDownloadInformation.ContentId);

                    // For example, a vendor with id 12 whose formatted name is "Red Pens" yields
                    // the vendor prefix followed by "12_Red_Pens_". Without a name only the prefix
                    // and "12_" remain.
                    String fileName = VendorProductListFilePrefix + vendor.Id.ToString(CultureInfo.InvariantCulture) + "_";

                    if (!String.IsNullOrEmpty(vendor.Name))
                    {
                        String formattedName = StringHelper.FormatContentName(vendor.Name);
                        fileName = fileName + formattedName.Replace(' ', '_') + '_';
                    }
                    templateFilePath = EnsurePhysicalPath(fileName, excelDownloadInformation.ExcelFormat, isSchedulerServiceCall);
                }
                else
                {
                    // Category downloads use the category name when it can be found and is not
                    // empty, and otherwise only the bare category prefix.
                    Category category = ServiceFactory.CreateService<CategoryService>().GetById(excelDownloadInformation.ContentId);

                    if (category != null && !string.IsNullOrEmpty(category.Name))
                    {
                        string formattedName = StringHelper.FormatContentName(category.Name);
                        string fileName = CategoryProductListFilePrefix + formattedName.Replace(' ', '_') + '_';
                        templateFilePath = EnsurePhysicalPath(fileName, excelDownloadInformation.ExcelFormat, isSchedulerServiceCall);
                    }
                    else
                    {
                        templateFilePath = EnsurePhysicalPath(CategoryProductListFilePrefix, excelDownloadInformation.ExcelFormat, isSchedulerServiceCall);
                    }

                    
                }

                // Only a missing write permission is turned into a MelraDexException naming the
                // path. Other I/O errors propagate unchanged.
                try
                {
                    workbook.SaveAs(templateFilePath);
                }
                catch (UnauthorizedAccessException)
                {
                    throw new MelraDexException("User does not have permission to save excel files to " +
                    " path : " + templateFilePath);
                }
                // The path of the saved file is returned to the caller.
                return templateFilePath;
            }
        }
        #endregion
    }
}
