/*
 * Writes products, models and their related data into Excel cells through Syncfusion XlsIO for
 * download and matrix templates. The header methods lay out columns from column 1. The row methods
 * write cells in the same order, moving a column counter forward and skipping cells when data is
 * absent, so that every later value stays under its header. PopulateProductColumnHeaders stores
 * the parent-product column positions in fields, and PopulateModelDataRow later reads them, so
 * headers must be built first. Dictionaries passed in or filled by PopulateActionHeaderRow map
 * currencies, search groups, specification types and action names to columns. Free-text values
 * have control characters replaced and a leading '=' escaped before they are written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Syncfusion.XlsIO;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Web;

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        /// <summary>
        /// Writes 27 headers into columns 1 to 27 of the header row and returns 28, the first free
        /// column. The order must match the order in which PopulateProductDataRow writes a full
        /// template row: id, type, name, catalog number, enabled, description, rank, vendor id and
        /// name, search rank, five flags, URL name and URL, four featured columns, quantity,
        /// category ids and names, parent id and name, and compression groups.
        /// </summary>
        public int PopulateProductColumnHeaders(IWorksheet worksheet)
        {
            var currentHeaderCellIndex = 1;

            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductIdHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductTypeHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductNameHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, CatalogNumberHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, "Enabled");
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, SpecificationHeaderColumnPrefix + ProductDescriptionHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductRankHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, VendorIdHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, VendorNameHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, SearchRankHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductHiddenHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductShowInMatrixHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductShowDetailPageHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductIgnoreInRapidHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductHasImageHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, UrlNameHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, UrlHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, StartDateHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, EndDateHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, FeaturedProductStatusHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, FeaturedSearchRank);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, SpecificationHeaderColumnPrefix + ProductQuantityHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, CategoryIdHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, CategoryNameHeader);

            // After 24 headers the index is 25. Storing it here lets PopulateModelDataRow write a
            // model's parent id straight into column 25 without walking the rest of the product
            // layout.
            _parentProductIdColumnIndex = currentHeaderCellIndex;
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductParentIdHeader);

            // Column 26 is stored for the parent product name, which model rows also write
            // directly.
            _parentProductNameColumnIndex = currentHeaderCellIndex;
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductParentNameHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductCompressionGroupHeader);

            return currentHeaderCellIndex;
        }

        /// <summary>
        /// PopulateSimplifiedColumnHeaders is only called to generate the headers of the matrix template requested by matrix publishers from partner and export services.
        /// Make sure not to delete any header before getting confirmation.
        /// </summary>
        public void PopulateSimplifiedColumnHeaders(IWorksheet worksheet)
        {
            // Lays out the nine columns that PopulateSimplifiedProductDataRow fills, in the same
            // order. The last call does not increment because no header follows it.
            var currentHeaderCellIndex = 1;

            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductIdHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductNameHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, CatalogNumberHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, "Enabled");
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, ProductRankHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, SpecificationHeaderColumnPrefix + ProductQuantityHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, CategoryNameHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex++, UrlHeader);
            PopulateColumnHeader(worksheet, currentHeaderCellIndex, "Supplier Url");
        }

        /// <summary>
        /// When isProductTemplate is true, fills all 27 columns of the PopulateProductColumnHeaders
        /// layout. When it is false, only id, type, name and catalog number are written, and the
        /// two URL cells land directly after them in columns 5 and 6. Each optional value either
        /// writes a cell or skips its columns, so the counter always matches the header positions.
        /// </summary>
        private void PopulateProductDataRow(IWorksheet worksheet, Product product, int row, bool isProductTemplate)
        {
            var description = GetSpecification(ContentType.Product, product.Id, "description");
            var quantity = GetSpecification(ContentType.Product, product.Id, "quantity");
            ProductVendor productVendor = new ProductVendor();

            int column = 1;

            worksheet.Range[row, column++].Value = product.Id.ToString(CultureInfo.InvariantCulture);
            worksheet.Range[row, column++].Value = Enum.GetName(typeof(ProductType), product.ProductType); // Product Type
            worksheet.Range[row, column++].Value = product.Name;
            worksheet.Range[row, column++].Value = product.CatalogNumber;

            if (isProductTemplate)
            {
                // bool.ToString gives "True" or "False". Uppercasing yields "TRUE" or "FALSE", the
                // same text that model rows write for Enabled.
                worksheet.Range[row, column++].Value = product.Enabled.ToString(CultureInfo.InvariantCulture).ToUpperInvariant();// Enabled

                if (description != null && !string.IsNullOrEmpty(description.SpecificationValue))
                {
                    // Every character from U+0000 to U+001F, including tab, CR and LF, becomes a
                    // space, and then the ends are trimmed. For example, "Line1\r\nLine2 " becomes
                    // "Line1  Line2". A value made only of such characters ends up empty but is
                    // still written, and the column still advances.
                    string specifiactionValue = Regex.Replace(description.SpecificationValue, "[\0-\u001F]", " ").Trim();
                    if (!string.IsNullOrEmpty(specifiactionValue))
                    {
                        // A leading apostrophe makes Excel store the cell as text, so a
                        // description such as "=A1" is not read as a formula.
                        if (specifiactionValue[0] == '=')
                        {
                            specifiactionValue = "'" + specifiactionValue;
                        }
                    }
                    worksheet.Range[row, column++].Value = specifiactionValue;
                }
                else
                {
                    // Even with no description, the column must advance so that Rank still lands
                    // in column 7.
                    column++;
                }
                // Writes the Rank member name for the product's stored rank number, instead of the
                // number itself.
                worksheet.Range[row, column++].Value = Enum.GetName(typeof(Rank), product.Rank); //Rank(s)

                // Only the first vendor link flagged as manufacturer is exported. If there is
                // none, both vendor columns are left blank.
                productVendor = GetProductVendorsByProductId(product.Id).FirstOrDefault(v => v.IsManufacturer);

                if (productVendor != null)
                {
                    var vendor = GetVendor(productVendor.VendorId);
                    worksheet.Range[row, column++].Value = vendor.Id.ToString(CultureInfo.InvariantCulture);
                    worksheet.Range[row, column++].Value = vendor.Name;
                }
                else
                {
                    column += 2;
                }

                // The search rank and the five flag columns are written for every template row,
                // even when their values are zero or false.
                worksheet.Range[row, column++].Value = product.SearchRank.ToString(CultureInfo.InvariantCulture);
                worksheet.Range[row, column++].Value = product.Hidden.ToString(CultureInfo.InvariantCulture).ToUpperInvariant();
                worksheet.Range[row, column++].Value = product.ShowInMatrix.ToString(CultureInfo.InvariantCulture).ToUpperInvariant();
                worksheet.Range[row, column++].Value = product.ShowDetailPage.ToString(CultureInfo.InvariantCulture).ToUpperInvariant();
                worksheet.Range[row, column++].Value = product.IgnoreInRapid.ToString(CultureInfo.InvariantCulture).ToUpperInvariant();
                worksheet.Range[row, column++].Value = product.HasImage.ToString(CultureInfo.InvariantCulture).ToUpperInvariant();
            }

            // URL columns are written in both modes. The ref counter decides where they go:
            // columns 16 and 17 for a template, 5 and 6 otherwise.
            PopulateProductUrl(worksheet, product, row, ref column);

            if (isProductTemplate)
            {
                // Fills or skips the four featured columns, 18 to 21, so quantity lands in column
                // 22.
                PopulateProductFeatuedData(worksheet, product, row, ref column);

                // Quantity gets the same control-character and '=' handling as the description.
                if (quantity != null && !string.IsNullOrEmpty(quantity.SpecificationValue))
                {
                    string specifiactionValue = Regex.Replace(quantity.SpecificationValue, "[\0-\u001F]", " ").Trim();
                    if (!string.IsNullOrEmpty(specifiactionValue))
                    {
                        if (specifiactionValue[0] == '=')
                        {
                            specifiactionValue = "'" + specifiactionValue;
                        }
                    }
                    worksheet.Range[row, column++].Value = specifiactionValue;
                }
                else
                {
                    column++;
                }

                // Category ids and names go into columns 23 and 24.
                PopulateProductCategoryData(worksheet, product, row, ref column);

                // Only the first parent product is exported, even if the product has several. With
                // no parent, both parent columns stay blank.
                ProductCollection parentProducts = GetParentProducts(product.Id);
                if (parentProducts.Count > 0)
                {
                    worksheet.Range[row, column++].Value = parentProducts.First().Id.ToString(CultureInfo.InvariantCulture);
                    worksheet.Range[row, column++].Value = parentProducts.First().Name;
                }
                else
                {
                    column += 2;
                }

                PopulateProductCompressionGroupData(worksheet, product, row, ref column);
            }
        }

        /// <summary>
        /// Fills one row for the simplified matrix template in the nine columns set up by
        /// PopulateSimplifiedColumnHeaders. Unlike the full row, there is no template switch.
        /// </summary>
        private void PopulateSimplifiedProductDataRow(IWorksheet worksheet, Product product, int row, string actionUrl)
        {
            var quantity = GetSpecification(ContentType.Product, product.Id, "quantity");

            int column = 1;

            worksheet.Range[row, column++].Value = product.Id.ToString(CultureInfo.InvariantCulture);
            worksheet.Range[row, column++].Value = product.Name;
            worksheet.Range[row, column++].Value = product.CatalogNumber;
            worksheet.Range[row, column++].Value = product.Enabled.ToString(CultureInfo.InvariantCulture).ToUpperInvariant();// Enabled
            // The Rank column shows the word for Rank.Featured only when the stored rank equals
            // that member's number. Every other rank leaves the cell empty.
            worksheet.Range[row, column++].Value = product.Rank == (int)Rank.Featured ? Rank.Featured.ToString() : string.Empty;//Rank(s)

            if (quantity != null && !string.IsNullOrEmpty(quantity.SpecificationValue))
            {
                string specifiactionValue = Regex.Replace(quantity.SpecificationValue, "[\0-\u001F]", " ").Trim();
                if (!string.IsNullOrEmpty(specifiactionValue))
                {
                    if (specifiactionValue[0] == '=')
                    {
                        specifiactionValue = "'" + specifiactionValue;
                    }
                }
                worksheet.Range[row, column++].Value = specifiactionValue;
            }
            else
            {
                column++;
            }
            // Lists the names of categories whose product-category link is enabled, joined with
            // the configured multi-value delimiter. Disabled links are left out.
            worksheet.Range[row, column++].Text = _categoryService.GetProductCategoryInformationByProductId(product.Id).Where(pcinfo => pcinfo.ProductCategory.Enabled).Select(pcinfo => pcinfo.Category).GetSpacedSeparatedString(c => c.Name, Configuration.ExcelMultiValueDelimiter);
            // The URL column holds the product's full navigable page URL, built from its content
            // type and id.
            worksheet.Range[row, column++].Text = UrlProvider.GenerateFullNavigateUrl(ContentType.Product, product.Id, null);

            // The caller's actionUrl fills the last column, under the "Supplier Url" header.
            worksheet.Range[row, column].Text = actionUrl;
        }

        /// <summary>
        /// Writes all compression group titles for the product as one comma-separated cell. With no
        /// groups, the cell is skipped and the counter still advances by one.
        /// </summary>
        private void PopulateProductCompressionGroupData(IWorksheet worksheet, Product product, int row, ref int column)
        {
            ProductCompressionGroupCollection productCompressionGroups = GetProductCompressionGroups(product.Id);
            if (productCompressionGroups.Count > 0)
            {
                var commaString = productCompressionGroups.GetCommaSeparatedString(compressionGroup => compressionGroup.GroupTitle);
                worksheet.Range[row, column++].Value = commaString;
            }
            else
            {
                column++;
            }
        }

        /// <summary>
        /// Writes category ids and names into two adjacent cells, each list joined by the
        /// configured delimiter. With no categories, both cells are skipped.
        /// </summary>
        private void PopulateProductCategoryData(IWorksheet worksheet, Product product, int row, ref int column)
        {
            var categories = _categoryService.GetCategoriesByProductId(product.Id);
            if (categories.Any())
            {
                // The "@" number format marks the id cell as text before it is filled, so Excel
                // does not reinterpret a delimited id list as a number or date. Only the id cell
                // gets this format.
                worksheet.Range[row, column].NumberFormat = "@";
                worksheet.Range[row, column++].Text = categories.GetSeparatedString(c => c.Id, Configuration.ExcelMultiValueDelimiter);
                worksheet.Range[row, column++].Text = categories.GetSeparatedString(c => c.Name, Configuration.ExcelMultiValueDelimiter);
            }
            else
            {
                column += 2;
            }
        }

        /// <summary>
        /// Always consumes exactly four columns: start date, end date, rank status and search rank.
        /// One display status writes its values. Several write "Customized" in all four, because
        /// they cannot be shown in one row. None leaves all four blank.
        /// </summary>
        private void PopulateProductFeatuedData(IWorksheet worksheet, Product product, int row, ref int column)
        {
            ProductDisplayStatusCollection productDisplayStatusCollection = GetProductDisplayStatusListByProductId(product.Id);
            if (productDisplayStatusCollection.Count == 1)
            {
                var productDisplayStatus = productDisplayStatusCollection[0];

                if (productDisplayStatus.StartDate != null)
                {
                    // ToShortDateString uses the current culture's short date pattern, so the
                    // exported date text depends on the server culture.
                    worksheet.Range[row, column++].Value = productDisplayStatus.StartDate.Value.ToShortDateString();
                }
                else
                {
                    column++;
                }
                if (productDisplayStatus.EndDate != null)
                {
                    worksheet.Range[row, column++].Value = productDisplayStatus.EndDate.Value.ToShortDateString();
                }
                else
                {
                    column++;
                }
                // A null NewRank leaves the cell blank. Otherwise the Rank member name is written.
                if (productDisplayStatus.NewRank != null)
                {
                    worksheet.Range[row, column++].Value = Enum.GetName(typeof(Rank), productDisplayStatus.NewRank);
                }
                else
                {
                    column++;
                }
                // A search rank of 0 is treated as unset and left blank rather than written as
                // "0".
                if (productDisplayStatus.SearchRank != 0)
                {
                    worksheet.Range[row, column++].Value = productDisplayStatus.SearchRank.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    column++;
                }
            }
            else if (productDisplayStatusCollection.Count > 1)
            {
                worksheet.Range[row, column++].Value = "Customized";
                worksheet.Range[row, column++].Value = "Customized";
                worksheet.Range[row, column++].Value = "Customized";
                worksheet.Range[row, column++].Value = "Customized";
            }
            else
            {
                column += 4;
            }
        }

        /// <summary>
        /// Always consumes two columns, URL name and URL text. Only a single URL record with
        /// worldwide flags is shown directly. Several records, or one that is region-specific,
        /// write "Customized" in both cells. No records leaves both blank.
        /// </summary>
        private void PopulateProductUrl(IWorksheet worksheet, Product product, int row, ref int column)
        {
            ProductUrlCollection productUrlCollection = DaoFactory.CreateDao<IProductUrlDao>().GetProductUrls(product.Id);
            if (productUrlCollection.Count > 0)
            {
                // GeoLocation.IsWorld is given the record's four country flags. Only a worldwide
                // single record is expanded into actual URL values.
                if (productUrlCollection.Count == 1 && GeoLocation.IsWorld(productUrlCollection[0].CountryFlag1, productUrlCollection[0].CountryFlag2, productUrlCollection[0].CountryFlag3, productUrlCollection[0].CountryFlag4))
                {
                    Url url = DaoFactory.CreateDao<IUrlDao>().GetById(productUrlCollection[0].UrlId);
                    // If the single worldwide URL record points to a missing Url, nothing is
                    // written and the two columns are skipped.
                    if (url != null)
                    {
                        worksheet.Range[row, column++].Value = url.UrlName;
                        worksheet.Range[row, column++].Value = url.UrlText;
                    }
                    else
                    {
                        column += 2;
                    }
                }
                else
                {
                    worksheet.Range[row, column++].Value = "Customized";
                    worksheet.Range[row, column++].Value = "Customized";
                }
            }
            else
            {
                column += 2;
            }
        }

        /// <summary>
        /// Writes only id, name and catalog number into columns 1 to 3. These line up with the
        /// first three headers of the simplified layout.
        /// </summary>
        private void PopulateModelDataRow(IWorksheet worksheet, Model model, int row)
        {
            int column = 1;
            worksheet.Range[row, column++].Value = model.Id.ToString(CultureInfo.InvariantCulture);
            worksheet.Range[row, column++].Value = model.Name;//Model Name
            worksheet.Range[row, column++].Value = model.CatalogNumber;
        }

        /// <summary>
        /// Columns 1 to 5 follow the full product layout: id, "Model" as the type, name, catalog
        /// number and enabled. The parent id and name are then written to the columns saved by
        /// PopulateProductColumnHeaders, which must have run on this instance first. Columns 6 to
        /// 24 stay blank for models.
        /// </summary>
        private void PopulateModelDataRow(IWorksheet worksheet, Model model, int row, Product parentProduct)
        {
            int column = 1;
            worksheet.Range[row, column++].Value = model.Id.ToString(CultureInfo.InvariantCulture);
            worksheet.Range[row, column++].Value = ProductType.Model.ToString();
            worksheet.Range[row, column++].Value = model.Name;//Model Name
            worksheet.Range[row, column++].Value = model.CatalogNumber;
            if (model.Enabled)
            {
                // "TRUE" and "FALSE" match the uppercased bool text used for the product Enabled
                // column.
                worksheet.Range[row, column++].Value = "TRUE";
            }
            else
            {
                worksheet.Range[row, column++].Value = "FALSE";
            }
            worksheet.Range[row, _parentProductIdColumnIndex].Value = parentProduct.Id.ToString(CultureInfo.InvariantCulture);
            worksheet.Range[row, _parentProductNameColumnIndex].Value = parentProduct.Name;
        }

        /// <summary>
        /// currencyTypes maps a currency id to its price column. Prices in a currency with no
        /// column are dropped. If two prices share a currency, the later one overwrites the earlier
        /// in the same cell.
        /// </summary>
        private void PopulateProductPrices(IWorksheet worksheet, int row, Dictionary<int, int> currencyTypes, ProductVendorPriceCollection productPrices)
        {
            foreach (var productPrice in productPrices)
            {
                int headerColumn = 0;
                if (currencyTypes.ContainsKey(productPrice.CurrencyId))
                {
                    headerColumn = currencyTypes[productPrice.CurrencyId];
                    worksheet.Range[row, headerColumn].Value = productPrice.Price.ToString();
                }
            }
        }

        /// <summary>
        /// searchGroups maps a search group id to its column. Options with an empty name or an
        /// unmapped group are skipped. Several options in one group build up in a single cell: with
        /// "Red" then "Blue", the cell ends up as "Red", the delimiter, then "Blue".
        /// </summary>
        private void PopulateProductSearchGroups(IWorksheet worksheet, int row, Dictionary<int, int> searchGroups, SearchOptionCollection searchOptions)
        {
            foreach (var searchOption in searchOptions)
            {
                int headerColumn = 0;
                if (searchGroups.ContainsKey(searchOption.SearchGroupId) && !String.IsNullOrEmpty(searchOption.Name))
                {
                    headerColumn = searchGroups[searchOption.SearchGroupId];
                    // The cell's current value is read to decide between starting a list and
                    // appending to one. A value already in the cell before this call is therefore
                    // extended, not replaced.
                    if (String.IsNullOrEmpty(worksheet.Range[row, headerColumn].Value))
                    {
                        worksheet.Range[row, headerColumn].Value = searchOption.Name;
                    }
                    else
                    {
                        worksheet.Range[row, headerColumn].Value = worksheet.Range[row, headerColumn].Value + Configuration.ExcelMultiValueDelimiter + searchOption.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Writes each specification into the column that specificationTypes gives for its type.
        /// The specification types named "description" and "quantity" for the site are looked up
        /// first so they can be excluded. Those two have fixed columns in the product layout.
        /// </summary>
        private void PopulateItemSpecifications(IWorksheet worksheet, int row, Dictionary<int, int> specificationTypes, int siteId, SpecificationCollection specs)
        {
            var descriptionSpecificationType = GetSpecificationType(siteId, "description");
            var quantitySpecificationType = GetSpecificationType(siteId, "quantity");

            // Populate item specifications
            foreach (Specification specification in specs)
            {
                // Excluding description and quantity stops them from being written a second time
                // into dynamic specification columns.
                if (specification.SpecificationTypeId != descriptionSpecificationType.Id && specification.SpecificationTypeId != quantitySpecificationType.Id)
                {
                    int headerColumn = 0;
                    if (specificationTypes.ContainsKey(specification.SpecificationTypeId) && specification != null && !string.IsNullOrEmpty(specification.SpecificationValue))
                    {
                        headerColumn = specificationTypes[specification.SpecificationTypeId];
                        // Uses the same control-character replacement and leading-'=' escape as
                        // the fixed description and quantity cells.
                        string specifiactionValue = Regex.Replace(specification.SpecificationValue, "[\0-\u001F]", " ").Trim();
                        if (!string.IsNullOrEmpty(specifiactionValue))
                        {
                            if (specifiactionValue[0] == '=')
                            {
                                specifiactionValue = "'" + specifiactionValue;
                            }
                        }
                        worksheet.Range[row, headerColumn].Value = specifiactionValue;
                    }
                }
            }
        }


        /// <summary>
        /// Populate Action information for a specific action type(per product).
        /// </summary>
        private void PopulateItemActions(IWorksheet worksheet, int row, Dictionary<string, int> actionList, ActionContentInformationCollection actionContentInfoCollection, bool isProductLevelActions, ContentType itemContentType, int itemContentId)
        {
            // The prefix must match the one PopulateActionHeaderRow used when it registered the
            // header. Product-level actions use the product prefix, and everything else uses the
            // common prefix, so the dictionary lookup finds the right column.
            var actionHeaderPrefix = ProductService.ActionHeaderPrefix + (isProductLevelActions ? ProductActionHeaderPrefix : CommonActionHeaderPrefix);
            foreach (var actionContentInfo in actionContentInfoCollection)
            {
                if (actionContentInfo != null && actionContentInfo.ActionContent != null && actionContentInfo.Action != null && actionList.ContainsKey(actionHeaderPrefix + actionContentInfo.Action.Name))
                {
                    // Each action owns three consecutive columns starting here: enabled, sort
                    // order and default action, in the order the header row created them.
                    int actionTypeNameIndex = actionList[actionHeaderPrefix + actionContentInfo.Action.Name];

                    worksheet.Range[row, actionTypeNameIndex].Value = actionContentInfo.ActionContent.Enabled.ToString();
                    worksheet.Range[row, ++actionTypeNameIndex].Value = actionContentInfo.ActionContent.SortOrder.ToString(CultureInfo.InvariantCulture);
                    worksheet.Range[row, ++actionTypeNameIndex].Value = actionContentInfo.ActionContent.DefaultAction.ToString();
                    // if this is a click through action, populate SPEC URL and New window fields too. 
                    if (actionContentInfo.Action.ActionType == ActionType.ClickThrough)
                    {
                        ActionUrlCollection actionUrls = DaoFactory.CreateDao<IActionUrlDao>().GetActionUrls(itemContentType, itemContentId, actionContentInfo.Action.Id);
                        string url = String.Empty;
                        string newWindow = String.Empty;
                        if (actionUrls.Any())
                        {
                            // A single URL is shown directly if it is worldwide or belongs to a
                            // model, since models skip the geo check. Any other case writes
                            // "Customized".
                            if (actionUrls.Count == 1 && (GeoLocation.IsWorld(actionUrls[0].Flag1, actionUrls[0].Flag2, actionUrls[0].Flag3, actionUrls[0].Flag4) || itemContentType == ContentType.Model))
                            {
                                url = actionUrls[0].Url;
                                newWindow = actionUrls[0].NewWindow.ToString();
                            }
                            else
                            {
                                url = "Customized";
                                newWindow = "Customized";
                            }
                            // The index is at enabled + 2 here. For product-level actions, adding
                            // 3 puts the URL at enabled + 6 and new window at enabled + 7;
                            // otherwise they go to enabled + 3 and + 4. For example, with enabled
                            // in column 40, a product-level action writes columns 46 and 47, and
                            // other actions write 43 and 44. No URL cells are written when the
                            // action has no URL records.
                            if (isProductLevelActions)
                                actionTypeNameIndex += 3;

                            worksheet.Range[row, ++actionTypeNameIndex].Value = url;
                            worksheet.Range[row, ++actionTypeNameIndex].Value = newWindow;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get Specifications even if some of the product do not have some specification that are created by admin users
        /// </summary>
        public SpecificationCollection GetSpecifications(ContentType contentType, int contentId)
        {
            // For categories, an empty collection is always returned. Any other content type gets
            // whatever specifications the DAO has stored for that id.
            var specifications = new SpecificationCollection();
            ISpecificationDao dao = DaoFactory.CreateDao<ISpecificationDao>();
            if (contentType != ContentType.Category)
            {
                specifications = dao.GetSpecifications(contentType, contentId);
            }
            return specifications;
        }

        /// <summary>
        /// Get Specifications based on category assigned to the product/model
        /// </summary>
        public SpecificationCollection GetSpecifications(ContentType contentType, int contentId, int categoryId)
        {
            // Builds the list from the specification types assigned to the category. It fetches
            // one specification per distinct type for the given content item and adds whatever the
            // DAO returns for it.
            var specifications = new SpecificationCollection();
            ISpecificationDao dao = DaoFactory.CreateDao<ISpecificationDao>();
            CategorySpecificationTypeCollection categorySpecificationTypes = DaoFactory.CreateDao<ICategorySpecificationTypeDao>().GetCategorySpecificationTypeByCategoryId(categoryId);
            // Distinct removes repeated type ids, so a type assigned twice to the category is
            // fetched and added only once.
            foreach (int spTypeId in categorySpecificationTypes.Select(cst => cst.SpecificationTypeId).ToList().Distinct())
            {
                specifications.Add(dao.GetSpecification(contentType, contentId, spTypeId));
            }

            return specifications;
        }

        #region Helper Methods

        /// <summary>
        /// Returns the column of an action's enabled header and creates the headers the first time
        /// an action name is seen. A new action adds three headers: its name, name plus sort order,
        /// and name plus default action. A new click-through action adds up to two more.
        /// headerColumnIndex is advanced by ref, so the caller always holds the next free column.
        /// For example, with the index at 30, a new click-through action fills columns 30 to 34,
        /// returns 30 and leaves the index at 35. A later call with the same header name returns 30
        /// and writes nothing.
        /// </summary>
        private int PopulateActionHeaderRow(Dictionary<string, int> actionTypes, IWorksheet worksheet, ActionContentInformation actionContent, ref int headerColumnIndex, ContentType actionContentType, Dictionary<string, int> clickThroughActionHeaders)
        {
            var actionHeaderRowPrefix = ProductService.ActionHeaderPrefix + ProductService.CommonActionHeaderPrefix;
            var productActionHeaderRowPrefix = ProductService.ActionHeaderPrefix + ProductActionHeaderPrefix;
            string headerName;
            string productHeaderName = productActionHeaderRowPrefix + actionContent.Action.Name;
            // Product actions and other actions with the same name get separate header names, and
            // therefore separate column triples.
            if (actionContentType == ContentType.Product)
            {
                headerName = productHeaderName;
            }
            else
            {
                headerName = actionHeaderRowPrefix + actionContent.Action.Name;
            }

            var headerColumn = 0;
            if (actionTypes.ContainsKey(headerName))
            {
                headerColumn = actionTypes[headerName];
            }
            else
            {
                // The enabled column is recorded before the counter moves, so that both this
                // return value and later lookups point at the first of the three columns.
                actionTypes.Add(headerName, headerColumnIndex);
                headerColumn = headerColumnIndex;
                PopulateColumnHeader(worksheet, headerColumnIndex++, headerName);
                PopulateColumnHeader(worksheet, headerColumnIndex++, headerName + ":" + ActionSortOrderHeader);
                PopulateColumnHeader(worksheet, headerColumnIndex++, headerName + ":" + DefaultAction);
                if (actionContent.Action.ActionType == ActionType.ClickThrough)
                {
                    // The click-through header names carry no product or common prefix. An action
                    // name seen for both kinds therefore shares one URL column and one new-window
                    // column. The ContainsKey checks stop them from being added twice.
                    var clickThroughUrlHeaderName = ActionHeaderPrefix + ClickThoroughActionTypeHeaderPrefix + actionContent.Action.Name + ":" + ClickThroughUrlHeader;
                    if (!clickThroughActionHeaders.ContainsKey(clickThroughUrlHeaderName))
                    {
                        clickThroughActionHeaders.Add(clickThroughUrlHeaderName, headerColumnIndex);
                        PopulateColumnHeader(worksheet, headerColumnIndex++, clickThroughUrlHeaderName);
                    }
                    var newWindowHeaderName = ActionHeaderPrefix + ClickThoroughActionTypeHeaderPrefix + actionContent.Action.Name + ":" + NewWindowHeader;
                    if (!clickThroughActionHeaders.ContainsKey(newWindowHeaderName))
                    {
                        clickThroughActionHeaders.Add(newWindowHeaderName, headerColumnIndex);
                        PopulateColumnHeader(worksheet, headerColumnIndex++, newWindowHeaderName);
                    }
                }
            }

            return headerColumn;
        }

        /// <summary>
        /// Writes one action's values at the column from PopulateActionHeaderRow: enabled, sort
        /// order and default action at column, column + 1 and column + 2, but only when
        /// ActionContent exists. The click-through URL and new-window cells are still filled even
        /// without ActionContent.
        /// </summary>
        private void PopulateActionDataRow(IWorksheet worksheet, ContentType itemContentType, int itemContentId, ActionContentInformation actionContent, int row, int column, Dictionary<string, int> clickThroughActionHeaders)
        {
            if (actionContent.ActionContent != null)
            {
                worksheet.Range[row, column].Value = actionContent.ActionContent.Enabled.ToString();
                worksheet.Range[row, column + 1].Value = actionContent.ActionContent.SortOrder.ToString(CultureInfo.InvariantCulture);
                worksheet.Range[row, column + 2].Value = actionContent.ActionContent.DefaultAction.ToString();
            }
            if (actionContent.Action.ActionType == ActionType.ClickThrough)
            {
                ActionUrlCollection actionUrls = DaoFactory.CreateDao<IActionUrlDao>().GetActionUrls(itemContentType, itemContentId, actionContent.Action.Id);
                var url = String.Empty;
                var newWindow = String.Empty;
                // With no URL records, both click-through cells are left untouched.
                if (actionUrls.Count > 0)
                {
                    if (actionUrls.Count == 1 && (GeoLocation.IsWorld(actionUrls[0].Flag1, actionUrls[0].Flag2, actionUrls[0].Flag3, actionUrls[0].Flag4) || itemContentType == ContentType.Model))
                    {
                        url = actionUrls[0].Url;
                        newWindow = actionUrls[0].NewWindow.ToString();
                    }
                    else
                    {
                        url = "Customized";
                        newWindow = "Customized";
                    }
                    var headerName = ActionHeaderPrefix + ClickThoroughActionTypeHeaderPrefix + actionContent.Action.Name + ":" + ClickThroughUrlHeader;
                    // A registered click-through header gives the exact column. Without one, the
                    // URL falls back to column + 3, the position directly after the action triple
                    // when the headers were first created.
                    if (!clickThroughActionHeaders.ContainsKey(headerName))
                    {
                        worksheet.Range[row, column + 3].Value = url;
                    }
                    else
                    {
                        worksheet.Range[row, clickThroughActionHeaders[headerName]].Value = url;
                    }
                    headerName = ActionHeaderPrefix + ClickThoroughActionTypeHeaderPrefix + actionContent.Action.Name + ":" + NewWindowHeader;
                    // The new-window value follows the same rule, falling back to column + 4.
                    if (!clickThroughActionHeaders.ContainsKey(headerName))
                    {
                        worksheet.Range[row, column + 4].Value = newWindow;
                    }
                    else
                    {
                        worksheet.Range[row, clickThroughActionHeaders[headerName]].Value = newWindow;
                    }
                }
            }
        }
        #endregion

    }
}
