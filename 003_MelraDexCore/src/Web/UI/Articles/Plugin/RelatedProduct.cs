/*
 * Builds the HTML for an article's list of related products and returns it as a string from
 * GenerateHTML. The products come from one of two sources. The first is the article's stored
 * content-to-content links, which can override a product's title, image and description. The
 * second is a randomized product query. Both paths render a ul of li entries through the same
 * helper for each display setting. Each entry is wrapped in an anchor whose href comes from
 * ValidatePageUrl and SetActionUrl. Click-through actions found during rendering are registered on
 * a shared tracking builder, whose script is appended after the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Web.UI.Articles;
using MelraDex.Core.Web.UI.Articles.Parameters;
using Action = MelraDex.Core.Data.Entities.Action;
using Resource = MelraDex.Core.Web.Dto.Articles.Resource;

namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    /// <summary>
    /// Article plugin for related products. GenerateHTML reads Parameters.Location and
    /// Parameters.FixedProductIds directly, so Parameters has to be assigned before it is called.
    /// IsPreview and IsPrinterFriendly only affect lead form URLs: when either is set, those URLs
    /// come out empty.
    /// </summary>
    public class RelatedProduct : IArticlePlugin
    {
        #region Fields

        /// <summary>
        /// The factory creates these services once per plugin instance, and every method of this
        /// instance uses the same ones.
        /// </summary>
        private ProductService _productService = ServiceFactory.CreateService<ProductService>();
        private SiteService _siteService = ServiceFactory.CreateService<SiteService>();
        private LeadService _leadService = ServiceFactory.CreateService<LeadService>();
        private CategoryService _categoryService = ServiceFactory.CreateService<CategoryService>();
        private ArticleService _articleService = ServiceFactory.CreateService<ArticleService>();
        /// <summary>
        /// Width and height are kept as strings because they are written unchanged as the img width
        /// and height attributes of every thumbnail.
        /// </summary>
        private const string DefaultImageHeight = "100";
        private const string DefaultImageWidth = "134";
        /// <summary>
        /// Number of slots used when the resource's TotalSlots is null.
        /// </summary>
        private const int DefaultProductSlots = 10;
        /// <summary>
        /// Threshold for the compare controls. With 1 to 5 products, one "compare all" link carries
        /// every product id. With 6 or more, each item gets its own checkbox and a generic compare
        /// button is rendered.
        /// </summary>
        private const int DefaultProductCountToCompare = 5;
        /// <summary>
        /// Set at the start of every GenerateHTML call. Only the normal path reads it, to mark
        /// items with itemReviewed microdata instead of a schema.org Product scope.
        /// </summary>
        private bool _isReview;

        /// <summary>
        /// Collects tracking objects for click-through actions between BeginTrackingScript and
        /// EndTrackingScript. GetTrackingCode later turns them into the script that follows the
        /// list.
        /// </summary>
        private ClickThroughTrackingCodeBuilder clickThroughTracking = new ClickThroughTrackingCodeBuilder();

        /// <summary>
        /// Action name passed to the horizontal matrix URL by both RenderAllButton and
        /// RenderCompareButton.
        /// </summary>
        internal const string CompareProducts = "compare";
        internal const string DefaultCompareText = "Compare Products";
        internal const string DefaultCompareAllText = "Compare All Related";
        #endregion Fields

        #region Properties
        /// <summary>
        /// Settings for the current page. The current site id decides whether product links open in
        /// a new window, and the lead parameter names are used to build lead form query strings.
        /// </summary>
        public RelatedProductRenderingParameters Parameters { get; set; }
        public bool IsPrinterFriendly { get; set; }
        public bool IsPreview { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Picks the product source from the resource's EnableRandomization flag and renders the
        /// list into a StringWriter. It then appends the tracking script and returns the
        /// accumulated markup, which is empty only if neither the list nor the script wrote
        /// anything.
        /// </summary>
        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {
            StringWriter sw = new StringWriter(CultureInfo.CurrentCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);
            // This must run before rendering, because RenderNormalRelatedProduct reads the flag
            // while it writes each li.
            _isReview = _articleService.IsReviewArticle(articleId, siteId);

            // The resource must be a RelatedProductsResource; any other Resource type makes this
            // cast throw InvalidCastException.
            RelatedProductsResource relatedProductResource = (RelatedProductsResource)resource;

            // For example, TotalSlots null gives 10 slots, and TotalSlots 4 asks the services for
            // 4 products.
            int totalSlots = DefaultProductSlots;
            if (relatedProductResource.TotalSlots != null)
            {
                totalSlots = relatedProductResource.TotalSlots.Value;
            }


            #region Initialize Tracking

            // Tracking has to begin before any entry is rendered, because GetActionListUrl adds
            // tracking objects while the anchors are built.
            clickThroughTracking.BeginTrackingScript();

            #endregion

            // The normal path keeps the stored content-to-content links, so per-link overrides
            // apply. The randomized path works on plain products and passes null where a link is
            // expected.
            if (!relatedProductResource.EnableRandomization)
            {
                ContentService contentService = ServiceFactory.CreateService<ContentService>();

                ContentToContentCollection articleToProducts = new ContentToContentCollection();
                // Drops links whose product is disabled. Each kept link's product is fetched again
                // inside RenderNormalRelatedProduct.
                articleToProducts.AddRange(contentService.GetContentToContentCollection(siteId, articleId, totalSlots, Parameters.Location).Where(x => _productService.GetProduct(x.AssociatedContentId).Enabled));

                RenderNormalRelatedProduct(articleToProducts, relatedProductResource, htmlWriter);
            }
            else
            {
                int associatedSlots = 0;
                string fixedProductIds = string.Empty;

                // Null AssociatedSlots counts as 0. Null FixedProductIds is sent as an empty
                // string.
                if (relatedProductResource.AssociatedSlots != null) associatedSlots = relatedProductResource.AssociatedSlots.Value;

                if (Parameters.FixedProductIds != null)
                {
                    fixedProductIds = Parameters.FixedProductIds;
                }
                
                ProductCollection products = _productService.GetRandomizedProducts(totalSlots, articleId, siteId, Parameters.Location, associatedSlots, fixedProductIds);
                RenderRandomizedRelatedProduct(products, relatedProductResource, htmlWriter);
            }

            #region Add Tracking Javascript
            // The builder is closed only after both rendering paths are finished, so every
            // click-through registered during rendering is part of the script written here.
            clickThroughTracking.EndTrackingScript();
            AddClickThroughTrackingScript(htmlWriter);
            #endregion

            return sw.ToString();
        }

        /// <summary>
        /// Writes nothing at all, not even the ul, when the collection is empty. Otherwise it
        /// writes one li per link, followed by the compare control chosen from the count.
        /// </summary>
        private void RenderNormalRelatedProduct(ContentToContentCollection contentToContentCollection, RelatedProductsResource relatedProductResource, HtmlTextWriter htmlWriter)
        {
            if (contentToContentCollection.Count > 0)
            {
                // Filled as the loop runs, so after the loop it holds one product per link and
                // feeds RenderAllButton.
                ProductCollection products = new ProductCollection();

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "relatedProducts itemList");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);

                // Alternation starts on the second item. With four items, the second and fourth
                // get the "alternate" class and the first and third get none.
                bool isAlternateRow = false;
                foreach (ContentToContent contentToContent in contentToContentCollection)
                {
                    Product product = _productService.GetProduct(contentToContent.AssociatedContentId);
                    products.Add(product);
                    // Review articles mark each li as the reviewed item. Other articles give each
                    // li its own Product microdata scope.
                    if (!_isReview)
                    {
                        htmlWriter.AddAttribute("itemscope", "itemscope");
                        htmlWriter.AddAttribute("itemtype", "http://schema.org/Product");
                    }
                    else
                    {
                        htmlWriter.AddAttribute("itemprop", "itemReviewed");
                    }

                    if (isAlternateRow)
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "alternate");
                        isAlternateRow = false;
                    }
                    else
                    {
                        isAlternateRow = true;
                    }

                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);

                    // Vendor data is fetched per product, and the same collection is handed to the
                    // helpers for URL and lead decisions.
                    ProductVendorInformationCollection productVendorsInfo = _productService.GetProductVendorInformationByProductId(product.Id);
                    Vendor manufacturer = productVendorsInfo.GetManufacturer();
                    Vendor parentVendor = manufacturer;

                    // The vendor name and the Get Info link use the manufacturer's parent vendor
                    // when one is set, and the manufacturer itself otherwise. Image alt text still
                    // uses the manufacturer.
                    if (manufacturer.ParentVendorId.HasValue)
                    {
                        parentVendor = _productService.GetVendor(manufacturer.ParentVendorId.Value);
                    }
                    else
                    {
                        parentVendor = manufacturer;
                    }

                    // The order of this list is the order in which the parts are written inside
                    // the anchor. It is parsed from the resource's DisplaySettings when present,
                    // and a default set is used otherwise.
                    List<ProductDisplaySetting> relatedProductsDisplaySetting;
                    if (relatedProductResource != null &&
                        !string.IsNullOrEmpty(relatedProductResource.DisplaySettings))
                    {
                        relatedProductsDisplaySetting =
                            ProductSettingsHelper.GetProductDisplaySettings(relatedProductResource.DisplaySettings);
                    }
                    else
                    {
                        relatedProductsDisplaySetting =
                            ProductSettingsHelper.GetDefaultRelatedProductsDisplaySetting();
                    }

                    // The title and href are queued here, so they land on the anchor opened just
                    // below.
                    string navigationUrl = GetNavigationUrl(product.Id);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, product.Name);
                    ValidatePageUrl(htmlWriter, product, relatedProductResource, navigationUrl, productVendorsInfo,
                        string.Empty);

                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                    // Helpers that write links of their own close this anchor, write their block,
                    // and reopen an anchor with the same title and href. The RenderEndTag after
                    // the loop therefore still closes an anchor.
                    foreach (ProductDisplaySetting setting
                        in relatedProductsDisplaySetting)
                    {
                        switch (setting)
                        {
                            case ProductDisplaySetting.ProductImage:
                                GenerateHtmlForProductImage(htmlWriter, product, manufacturer, contentToContent);
                                break;
                            case ProductDisplaySetting.ProductSummary:
                                GenerateHtmlForProductDescription(htmlWriter, product, contentToContent,
                                    relatedProductResource);
                                break;
                            case ProductDisplaySetting.ProductTitle:
                                GenerateHtmlForProductTitle(htmlWriter, product, contentToContent,
                                    relatedProductResource);
                                break;
                            case ProductDisplaySetting.ProductUrl:
                                GenerateHtmlForProductUrl(htmlWriter, product, relatedProductResource,
                                    navigationUrl, productVendorsInfo);
                                break;
                            case ProductDisplaySetting.RequestInfoButton:
                                GenerateHtmlForRequestInfoButton(htmlWriter, product, relatedProductResource,
                                    navigationUrl, productVendorsInfo);
                                break;
                            case ProductDisplaySetting.VendorName:
                                GenerateHtmlForVendorName(htmlWriter, product, relatedProductResource, navigationUrl,
                                    productVendorsInfo, parentVendor);
                                break;
                        }
                    }


                    htmlWriter.RenderEndTag(); //for <a> tag
                    // The Get Info link goes outside the product anchor, after it has been closed.
                    if (relatedProductResource.ShowGetInfoLink)
                    {
                        GenerateDefaultActionGetInfoLink(product, parentVendor, htmlWriter);
                    }

                    // Per-item checkboxes appear only when more than 5 links exist. For example, 7
                    // links give 7 checkboxes plus one compare button after the loop.
                    if (contentToContentCollection.Count > DefaultProductCountToCompare && relatedProductResource.EnableCompareButton)
                    {
                        RenderProductSelectSection(htmlWriter, product.Id);
                    }

                    htmlWriter.RenderEndTag();  // Close li
                }

                // Up to 5 products get the "compare all" link with all of their ids. Above 5, the
                // generic compare button is used. Nothing is rendered when EnableCompareButton is
                // off.
                if (products.Count > 0 && relatedProductResource.EnableCompareButton && products.Count <= DefaultProductCountToCompare)
                {
                    RenderAllButton(htmlWriter, products, relatedProductResource);
                }
                else if (products.Count > 0 && relatedProductResource.EnableCompareButton)
                {
                    RenderCompareButton(htmlWriter, relatedProductResource);
                }

                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Unlike the normal path, it always writes the ul, even an empty one. Every item carries
        /// Product microdata, whatever the article type. Override settings are skipped because the
        /// helpers receive a null link.
        /// </summary>
        private void RenderRandomizedRelatedProduct(ProductCollection productCollection, RelatedProductsResource relatedProductResource, HtmlTextWriter htmlWriter)
        {
            // Disabled products are removed first, so the count tests below and the alternation
            // see only products that will actually be rendered.
            ProductCollection enabledProducts = new ProductCollection();
            foreach (Product enabledProduct in productCollection)
            {
                if (enabledProduct.Enabled)
                {
                    enabledProducts.Add(enabledProduct);
                }
            }

            productCollection = enabledProducts;
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "relatedProducts itemList");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);

            bool isAlternateRow = false;

            foreach (Product product in productCollection)
            {
                if (product.Enabled)
                {
                    htmlWriter.AddAttribute("itemscope", "itemscope");
                    htmlWriter.AddAttribute("itemtype", "http://schema.org/Product");

                    if (isAlternateRow)
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "alternate");
                        isAlternateRow = false;
                    }
                    else
                    {
                        isAlternateRow = true;
                    }

                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);

                    ProductVendorInformationCollection productVendorsInfo = _productService.GetProductVendorInformationByProductId(product.Id);
                    Vendor manufacturer = productVendorsInfo.GetManufacturer();
                    Vendor parentVendor = manufacturer;

                    if (manufacturer.ParentVendorId.HasValue)
                    {
                        parentVendor = _productService.GetVendor(manufacturer.ParentVendorId.Value);
                    }
                    else
                    {
                        parentVendor = manufacturer;
                    }

                    List<ProductDisplaySetting> relatedProductsDisplaySetting;
                    if (relatedProductResource != null && !string.IsNullOrEmpty(relatedProductResource.DisplaySettings))
                    {
                        relatedProductsDisplaySetting = ProductSettingsHelper.GetProductDisplaySettings(relatedProductResource.DisplaySettings);
                    }
                    else
                    {
                        relatedProductsDisplaySetting = ProductSettingsHelper.GetDefaultRelatedProductsDisplaySetting();
                    }

                    string navigationUrl = GetNavigationUrl(product.Id);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, product.Name);
                    ValidatePageUrl(htmlWriter, product, relatedProductResource, navigationUrl, productVendorsInfo, string.Empty);

                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                    foreach (ProductDisplaySetting setting
                        in relatedProductsDisplaySetting)
                    {
                        switch (setting)
                        {
                            case ProductDisplaySetting.ProductImage:
                                GenerateHtmlForProductImage(htmlWriter, product, manufacturer, null);
                                break;
                            case ProductDisplaySetting.ProductSummary:
                                GenerateHtmlForProductDescription(htmlWriter, product, null, relatedProductResource);
                                break;
                            case ProductDisplaySetting.ProductTitle:
                                GenerateHtmlForProductTitle(htmlWriter, product, null, relatedProductResource);
                                break;
                            case ProductDisplaySetting.ProductUrl:
                                GenerateHtmlForProductUrl(htmlWriter, product, relatedProductResource, navigationUrl, productVendorsInfo);
                                break;
                            case ProductDisplaySetting.RequestInfoButton:
                                GenerateHtmlForRequestInfoButton(htmlWriter, product, relatedProductResource, navigationUrl, productVendorsInfo);
                                break;
                            case ProductDisplaySetting.VendorName:
                                GenerateHtmlForVendorName(htmlWriter, product, relatedProductResource, navigationUrl, productVendorsInfo, parentVendor);
                                break;
                        }
                    }

                    htmlWriter.RenderEndTag(); //for <a> tag

                    if (relatedProductResource.ShowGetInfoLink)
                    {
                        GenerateDefaultActionGetInfoLink(product, parentVendor, htmlWriter);
                    }

                    // Count covers only the enabled products.
                    if (productCollection.Count > DefaultProductCountToCompare && relatedProductResource.EnableCompareButton)
                    {
                        RenderProductSelectSection(htmlWriter, product.Id);
                    }

                    htmlWriter.RenderEndTag();  // Close li
                }
            }

            // Same choice between compare-all and compare button as in the normal path, judged on
            // the count of enabled products.
            if (productCollection.Count > 0 && relatedProductResource.EnableCompareButton && productCollection.Count <= 5)
            {
                RenderAllButton(htmlWriter, productCollection, relatedProductResource);
            }
            else if (productCollection.Count > 0 && relatedProductResource.EnableCompareButton)
            {
                RenderCompareButton(htmlWriter, relatedProductResource);
            }

            htmlWriter.RenderEndTag();   // Close ul
        }

        /// <summary>
        /// Closes the product anchor, writes the vendor name block, and then reopens a product
        /// anchor so the caller's closing tag stays balanced.
        /// </summary>
        private void GenerateHtmlForVendorName(HtmlTextWriter htmlWriter, Product product,
            RelatedProductsResource relatedProductResource, string navigationUrl,
            ProductVendorInformationCollection productVendorsInfo, Vendor parentVendor)
        {
            htmlWriter.RenderEndTag(); //for <a> tag starting
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            // The class is queued after the div has opened, so it lands on the inner anchor around
            // the vendor name, not on the div.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "vendorName");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);

            htmlWriter.WriteEncodedText(parentVendor.Name);
            htmlWriter.RenderEndTag();  // For </a>
            htmlWriter.RenderEndTag(); // For </div>

            // Repeats the title and href of the anchor closed at the top, so the rest of the entry
            // still links where it did before.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, product.Name);
            ValidatePageUrl(htmlWriter, product, relatedProductResource, navigationUrl, productVendorsInfo, string.Empty);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.A); //for <a> tag ending
        }

        /// <summary>
        /// Writes a "Request Info" button only when the product's actions are not all disabled and
        /// at least one vendor has leads enabled without all its actions disabled. Otherwise it
        /// writes nothing and leaves the product anchor open.
        /// </summary>
        private void GenerateHtmlForRequestInfoButton(HtmlTextWriter htmlWriter, Product product,
            RelatedProductsResource relatedProductResource, string navigationUrl,
            ProductVendorInformationCollection productVendorsInfo)
        {
            bool primaryLeadEnabled = false;

            if (!_productService.IsAllActionsDisableProduct(product.Id))
            {
                foreach (ProductVendorInformation productVendorInfo in productVendorsInfo)
                {
                    if (!_productService.IsAllActionsDisable(productVendorInfo.ProductVendor.VendorId) &&
                         _productService.LeadEnabled(productVendorInfo.ProductVendor.VendorId,
                             productVendorInfo.ProductVendor.ProductId))
                    {
                        primaryLeadEnabled = true;
                    }

                }
            }

            if (primaryLeadEnabled)
            {
                // Closes the product anchor so the button is not nested inside it. The anchor is
                // reopened at the end of this block.
                htmlWriter.RenderEndTag();
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "button RequestInfo");
                // Points to the primary lead form. In preview or printer-friendly mode
                // GetLeadFormUrl returns an empty string, so the href is empty.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href,
                    GetLeadFormUrl(product.SiteId, product.Id, "PrimaryLeadForm"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                htmlWriter.Write("Request Info");
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, product.Name);
                
                ValidatePageUrl(htmlWriter, product, relatedProductResource, navigationUrl, productVendorsInfo,
                    string.Empty);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
            }
        }

        /// <summary>
        /// Writes a "Company Website" link opening in a new window when the product has a URL for
        /// the World location. With no URL it writes nothing and leaves the product anchor
        /// untouched.
        /// </summary>
        private void GenerateHtmlForProductUrl(HtmlTextWriter htmlWriter, Product product,
            RelatedProductsResource relatedProductResource, string navigationUrl,
            ProductVendorInformationCollection productVendorsInfo)
        {
            Url url = _productService.GetProductUrl(product.Id, GeoLocation.World);
            if (url != null)
            {
                htmlWriter.RenderEndTag();
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "external");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, url.UrlText);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                htmlWriter.Write("Company Website");
                htmlWriter.RenderEndTag();
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, product.Name);
                ValidatePageUrl(htmlWriter, product, relatedProductResource, navigationUrl, productVendorsInfo, string.Empty);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
            }
        }

        /// <summary>
        /// Button text and title are the custom compare text only when custom text is enabled and
        /// not empty. Otherwise "Compare All Related" is used for both.
        /// </summary>
        private void RenderAllButton(HtmlTextWriter htmlWriter, ProductCollection products, RelatedProductsResource relatedProductResource)
        {
            string url = string.Empty;
            string displayedText = string.Empty;
            string cssClass = string.Empty;
            string title = string.Empty;

            if (relatedProductResource.EnableCustomText && !string.IsNullOrEmpty(relatedProductResource.CompareButtonCustomText))
            {
                displayedText = relatedProductResource.CompareButtonCustomText;
                title = relatedProductResource.CompareButtonCustomText;
            }
            else
            {
                displayedText = DefaultCompareAllText;
                title = DefaultCompareAllText;
            }

            // The URL lists every rendered product's id, so the matrix opens with all of them.
            url = GetCompareAllButtonUrl(products);
            cssClass = "button compareAll";
            RenderLink(htmlWriter, displayedText, null, title, url, cssClass);
        }

        /// <summary>
        /// Uses the same rules for text and title as RenderAllButton, but falls back to "Compare
        /// Products".
        /// </summary>
        private void RenderCompareButton(HtmlTextWriter htmlWriter, RelatedProductsResource relatedProductResource)
        {
            string url = string.Empty;
            string displayedText = string.Empty;
            string cssClass = string.Empty;
            string title = string.Empty;
            string productIds = string.Empty;

            if (relatedProductResource.EnableCustomText && !string.IsNullOrEmpty(relatedProductResource.CompareButtonCustomText))
            {
                displayedText = relatedProductResource.CompareButtonCustomText;
                title = relatedProductResource.CompareButtonCustomText;
            }
            else
            {
                displayedText = DefaultCompareText;
                title = DefaultCompareText;
            }

            // The matrix URL is built with the literal id list "0", not the rendered products'
            // ids.
            productIds = "0";
            url = UrlProvider.GetHorizontalMatrixUrl(Parameters.CurrentSiteId, productIds, CompareProducts);
            cssClass = "button compareAll";
            RenderLink(htmlWriter, displayedText, null, title, url, cssClass);
        }

        /// <summary>
        /// Writes a div holding a checkbox whose value is the product id in invariant culture,
        /// followed by a "select to compare" caption.
        /// </summary>
        private void RenderProductSelectSection(HtmlTextWriter htmlWriter, int productId)
        {
            string caption = "select to compare";
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "compare checked");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, productId.ToString(CultureInfo.InvariantCulture));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
            htmlWriter.RenderEndTag();
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
            htmlWriter.Write(caption);
            htmlWriter.RenderEndTag();
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// The helper joins the collection's ids, and the result becomes the id list of the
        /// horizontal matrix URL for the current site.
        /// </summary>
        private string GetCompareAllButtonUrl(ProductCollection products)
        {
            string productIds = StringHelper.GetCommaSeparatedString(products, x => x.Id);
            return UrlProvider.GetHorizontalMatrixUrl(Parameters.CurrentSiteId, productIds.ToString(), CompareProducts);
        }

        /// <summary>
        /// Full URL of the product's fixed page on the site, used as the default link target of
        /// every entry.
        /// </summary>
        private string GetNavigationUrl(int productId)
        {
            return UrlProvider.GenerateFullNavigateUrl(_siteService.GetFixedUrl(ContentType.Product, productId));
        }

        /// <summary>
        /// Id, title and class are written only when not empty; every call here passes a null id.
        /// The display text is written as given.
        /// </summary>
        private static void RenderLink(HtmlTextWriter writer, string displayText, string id, string title,
            string url, string cssClass)
        {
            if (!string.IsNullOrEmpty(id))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Id, id);
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Href, url);

            if (!string.IsNullOrEmpty(title))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Title, title);
            }

            if (!string.IsNullOrEmpty(cssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            }

            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(displayText);
            writer.RenderEndTag();
        }

        /// <summary>
        /// Writes a script element only when the builder returned code, so a list without
        /// click-throughs gets no empty script tag.
        /// </summary>
        private void AddClickThroughTrackingScript(HtmlTextWriter htmlWriter)
        {
            string script = clickThroughTracking.GetTrackingCode();

            if (!string.IsNullOrEmpty(script))
            {
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Script);
                htmlWriter.Write(script);
                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Writes the product title as an h3 with itemprop name. With a link, the override title
        /// replaces the product name when the override flag is set and the title is not empty.
        /// </summary>
        private void GenerateHtmlForProductTitle(HtmlTextWriter htmlWriter, Product product, ContentToContent contentToContent,
            RelatedProductsResource relatedProductsResource)
        {
            bool isOverrideTitle = false;
            string productTitle = string.Empty;
            string productTitleEncoded = string.Empty;

            // The randomized path passes null here, so its titles always come from the product
            // name.
            if (contentToContent != null)
            {
                ContentService contentService = ServiceFactory.CreateService<ContentService>();
                isOverrideTitle = contentService.GetContentToContentSetting<bool>(contentToContent.Id,
                    ContentToContentSettingKey.IsOverrideProductDetails.ToString());
                productTitle = contentService.GetContentToContentSetting<string>(contentToContent.Id,
                    ContentToContentSettingKey.ProductTitle.ToString());
            }

            int productTitleLength = 0;

            if (relatedProductsResource.ProductTitleLength.HasValue)
            {
                if (relatedProductsResource.ProductTitleLength.HasValue)
                {
                    productTitleLength = relatedProductsResource.ProductTitleLength.Value;
                }
            }

            // An override flag without stored text falls back to the product name.
            if (isOverrideTitle && !string.IsNullOrEmpty(productTitle))
            {
                productTitleEncoded = productTitle;
            }
            else
            {
                productTitleEncoded = product.Name;
            }

            // A length of 0 means no limit. For example, with a limit of 10 and a 23-character
            // name, the name is cut by TruncateHtml to the limit and "&hellip;" is appended. A
            // name of 10 characters or fewer is written whole.
            if (productTitleLength < productTitleEncoded.Length && productTitleLength != 0)
            {
                htmlWriter.AddAttribute("itemprop", "name");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.H3);
                productTitle = HtmlHelper.TruncateHtml(productTitleEncoded, productTitleLength, "");
                productTitle += "&hellip;";
                htmlWriter.Write(productTitle);
                htmlWriter.RenderEndTag();
            }
            else
            {
                htmlWriter.AddAttribute("itemprop", "name");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.H3);
                htmlWriter.Write(productTitleEncoded);
                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Writes a fixed-size thumbnail when the product has an image or the link overrides it.
        /// The vendor passed in only supplies the name in the alt text.
        /// </summary>
        private void GenerateHtmlForProductImage(HtmlTextWriter htmlWriter, Product product, Vendor vendor, ContentToContent contentToContent)
        {
            MediaService mediaServices = ServiceFactory.CreateService<MediaService>();
            bool isOverrideProductImage = false;
            string productImage = string.Empty;

            if (contentToContent != null)
            {
                ContentService contentService = ServiceFactory.CreateService<ContentService>();
                isOverrideProductImage = contentService.GetContentToContentSetting<bool>(contentToContent.Id,
                     ContentToContentSettingKey.IsOverrideProductDetails.ToString());
                productImage = contentService.GetContentToContentSetting<string>(contentToContent.Id,
                     ContentToContentSettingKey.ProductImage.ToString());
            }
            string productImagePath = string.Empty;
            if (product.HasImage)
            {
                // The extra-large thumbnail file name is the default image path.
                productImagePath = mediaServices.GetContentImageFileName(product.Id, ThumbImagesSize.ExtraLargeImage);
            }

            // When the override flag is set, the stored image replaces the default path even if
            // that stored value is empty.
            if (isOverrideProductImage)
            {
                productImagePath = productImage;
            }

            // A product with no image and no override gets no img element at all.
            if (isOverrideProductImage || product.HasImage)
            {
                Site site = _siteService.GetSite(product.SiteId);
                string imgSrc = mediaServices.GetContentImage(site, ContentType.Product, productImagePath);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imgSrc);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, product.Name + " from " + vendor.Name);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Width, DefaultImageWidth);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Height, DefaultImageHeight);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Writes the product's description specification as a paragraph, truncated if needed.
        /// Nothing is written when the product has no description-type specification.
        /// </summary>
        private void GenerateHtmlForProductDescription(HtmlTextWriter htmlWriter, Product product, ContentToContent contentToContent,
            RelatedProductsResource relatedProductsResource)
        {
            int descriptionSpecificationTypeId = 0;
            int specificationLength = 0;

            // If several specification types are flagged as description, the loop keeps the last
            // one returned.
            foreach (SpecificationType specificationType in
             (_productService.GetSpecificationTypes(ContentType.Product, product.Id).Where(specificationType => specificationType.IsDescription)))
            {
                descriptionSpecificationTypeId = specificationType.Id;
            }

            // The freshly constructed Specification stands when no description type was found. The
            // Id check below then decides whether anything is written.
            Specification descriptionSpecification = new Specification();
            if (descriptionSpecificationTypeId > 0)
            {
                descriptionSpecification = _productService.GetSpecification(ContentType.Product, product.Id, descriptionSpecificationTypeId);
            }

            // A null SpecificationLength counts as 0, which disables truncation.
            if (descriptionSpecification.Id > 0)
            {
                if (relatedProductsResource.SpecificationLength.HasValue)
                {
                    if (relatedProductsResource.SpecificationLength.HasValue)
                    {
                        specificationLength = relatedProductsResource.SpecificationLength.Value;
                    }
                }

                bool isOverrideDescription = false;
                string productDescription = string.Empty;

                if (contentToContent != null)
                {
                    ContentService contentService = ServiceFactory.CreateService<ContentService>();
                    isOverrideDescription = contentService.GetContentToContentSetting<bool>(contentToContent.Id,
                        ContentToContentSettingKey.IsOverrideProductDetails.ToString());
                    productDescription = contentService.GetContentToContentSetting<string>(contentToContent.Id,
                        ContentToContentSettingKey.ProductDescription.ToString());
                }

                string description = descriptionSpecification.SpecificationValue;
                // As with titles, override text replaces the specification value only when the
                // flag is set and the text is not empty.
                if (isOverrideDescription && !string.IsNullOrEmpty(productDescription))
                {
                    description = productDescription;
                }

                // Truncated descriptions get "&hellip;" and, unless HideLearnMoreText is set, a
                // "Learn More" span after the paragraph. Short descriptions are written whole,
                // without the span.
                if (description.Length > specificationLength && specificationLength != 0)
                {
                    htmlWriter.AddAttribute("itemprop", "description");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.P);
                    description = HtmlHelper.TruncateHtml(description, specificationLength, "");
                    description += "&hellip;";
                    htmlWriter.Write(description);
                    htmlWriter.RenderEndTag();

                    if (!relatedProductsResource.HideLearnMoreText)
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "button learnMore");
                        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
                        htmlWriter.Write("Learn More");
                        htmlWriter.RenderEndTag();
                    }
                }
                else
                {
                    htmlWriter.AddAttribute("itemprop", "description");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.P);
                    htmlWriter.Write(description);
                    htmlWriter.RenderEndTag();
                }
            }
        }

        /// <summary>
        /// Copies the pairs into a StringDictionary, whose keys are stored in lower case, for the
        /// URL provider's parameter form.
        /// </summary>
        internal static StringDictionary GetParameters(NameValueCollection nameValuePairs)
        {
            StringDictionary allParameters = new StringDictionary();

            for (int i = 0; i < nameValuePairs.Count; i++)
            {
                allParameters.Add(nameValuePairs.Keys[i].ToString(), nameValuePairs.Get(i).ToString());
            }

            return allParameters;
        }

        /// <summary>
        /// Builds the URL of the lead form page for the site's lead action with the given name. The
        /// query carries the action id and product id under the configured parameter names.
        /// </summary>
        private string GetLeadFormUrl(int siteId, int productId, string leadType)
        {
            string leadFormUrl;
            // Callers treat an empty result as "no lead URL". SetActionUrl then falls back to the
            // product page.
            if (IsPreview || IsPrinterFriendly)
            {
                leadFormUrl = string.Empty;
            }
            else
            {
                Action action = ServiceFactory.CreateService<LeadService>().GetAction(siteId, ActionType.Lead, leadType);
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add(Parameters.LeadTypeParameterName, action.Id.ToString(CultureInfo.InvariantCulture));
                parameters.Add(Parameters.ContentIdParameterName, productId.ToString(CultureInfo.InvariantCulture));
                leadFormUrl = UrlProvider.GenerateFullNavigateUrl("LeadForm", GetParameters(parameters), siteId);
            }

            return leadFormUrl;
        }

        /// <summary>
        /// Queues the href of the product anchor according to NavigateUrl. Null or "ProductDetail"
        /// links to the product page, and "LeadForm" hands off to SetActionUrl. Any other value
        /// queues no href.
        /// </summary>
        private void ValidatePageUrl(HtmlTextWriter htmlWriter, Product product,
            RelatedProductsResource relatedProductsResource, string navigationUrl,
            ProductVendorInformationCollection productVendorInfo, string cssClass)
        {
            string skinnedControlType = relatedProductsResource.NavigateUrl;
            // A product from another site than the current one opens in a new window; a product
            // from the current site opens in place.
            if (skinnedControlType == null || skinnedControlType == "ProductDetail")
            {
                if (Parameters != null)
                {
                    if (Parameters.CurrentSiteId == product.SiteId)
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, navigationUrl);
                    }
                    else
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, navigationUrl);
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
                    }
                }
                else
                {
                    // Without Parameters the anchor gets no href, and its click is cancelled.
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Onclick, "return false;");
                }
            }
            else if (skinnedControlType == "LeadForm")
            {
                if (Parameters != null)
                {
                    if (Parameters.CurrentSiteId == product.SiteId)
                    {
                        SetActionUrl(productVendorInfo, product, htmlWriter, false, navigationUrl,
                            cssClass);
                    }
                    else
                    {
                        SetActionUrl(productVendorInfo, product, htmlWriter, true, navigationUrl,
                            cssClass);
                    }
                }
                else
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Onclick, "return false;");
                }
            }
        }

        /// <summary>
        /// Scans the product's vendors to decide which actions are available. It then picks the
        /// anchor URL through GetActionListUrl, falling back to the product page, and queues class,
        /// rel, href and target on the writer.
        /// </summary>
        private void SetActionUrl(ProductVendorInformationCollection productVendorsInfo, Product product,
            HtmlTextWriter htmlWriter, bool openInNewWindow, string productDetailPageUrl, string cssClass)
        {
            bool primaryLeadEnabled = false;
            bool secondaryLeadEnabled = false;
            bool isAllActionDisabled = true;
            string url = string.Empty;
            Vendor manufacturer = null;

            // If every action is disabled for the product, no vendor is scanned. Manufacturer then
            // stays null, so GetActionListUrl returns an empty URL and the product page is used.
            if (!_productService.IsAllActionsDisableProduct(product.Id))
            {
                foreach (ProductVendorInformation productVendorInformation in productVendorsInfo)
                {
                    // Vendors with missing records or with all actions disabled are skipped
                    // entirely.
                    if (productVendorInformation.ProductVendor != null && productVendorInformation.Vendor != null &&
                        !_productService.IsAllActionsDisable(productVendorInformation.ProductVendor.VendorId))
                    {
                        if (isAllActionDisabled)
                        {
                            isAllActionDisabled = false;
                        }

                        if (!primaryLeadEnabled && _productService.LeadEnabled(productVendorInformation.ProductVendor.VendorId, productVendorInformation.ProductVendor.ProductId))
                        {
                            primaryLeadEnabled = true;
                        }

                        if (!secondaryLeadEnabled && productVendorInformation.ProductVendor.ShowGetQuote)
                        {
                            secondaryLeadEnabled = true;
                        }

                        // If several vendors are flagged as manufacturer, the last one scanned is
                        // used.
                        if (productVendorInformation.ProductVendor.IsManufacturer)
                        {
                            manufacturer = productVendorInformation.Vendor;
                        }
                    }
                }
            }

            // cssClass is passed by reference because the chosen action appends its own classes to
            // it.
            url = GetActionListUrl(product, manufacturer, primaryLeadEnabled, ref cssClass, htmlWriter, secondaryLeadEnabled);

            if (string.IsNullOrEmpty(url))
            {
                url = productDetailPageUrl;
            }

            // An empty class is not written, which covers ValidatePageUrl's entries when no action
            // adds a class.
            if (!string.IsNullOrEmpty(cssClass))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            }

            // External target URLs get rel="nofollow".
            if (UrlHelper.IsExternalUrl(url))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Rel, "nofollow");
            }

            if (openInNewWindow)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, url);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
            }
            else
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, url);
            }
        }

        /// <summary>
        /// Chooses the action URL from the default action for the product's first category and its
        /// manufacturer. It returns an empty string when no category or manufacturer exists, or
        /// when no rule below matches.
        /// </summary>
        private string GetActionListUrl(Product product, Vendor manufacturer, bool primaryLeadEnabled, ref string cssClass,
            HtmlTextWriter htmlWriter, bool secondaryLeadEnabled)
        {
            Category category = GetCategory(product.Id);
            string url = string.Empty;
            if (product != null && category != null && manufacturer != null)
            {
                ActionInformation actionInformation = GetDefaultActionInformation(product.SiteId, category.Id, manufacturer.Id, product.Id);

                // With no configured default action, a primary lead form is used if leads are
                // enabled.
                if (actionInformation == null)
                {
                    if (primaryLeadEnabled)
                    {
                        url = GetLeadFormUrl(product.SiteId, product.Id, "PrimaryLeadForm");
                        // The class is appended to what came in. For example, "button getInfoLink"
                        // becomes "button getInfoLink button RequestInfo primary".
                        cssClass = string.Format(CultureInfo.InvariantCulture, "{0} button RequestInfo primary",
                            cssClass);
                    }
                }
                else if (actionInformation.ActionContent != null && actionInformation.Action != null && actionInformation.ActionContent.Enabled)
                {
                    // Click-throughs need an action URL that is not empty. The anchor gets an id
                    // made of product id and action id, for example "42-7", and the category,
                    // product, manufacturer and action are registered for tracking.
                    if (actionInformation.Action.ActionType == ActionType.ClickThrough &&
                        actionInformation.ActionUrl != null && !string.IsNullOrEmpty(actionInformation.ActionUrl.Url))
                    {
                        string id = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", product.Id,
                            actionInformation.Action.Id);
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, id);

                        clickThroughTracking.AddTrackingObject(category, product, manufacturer);
                        clickThroughTracking.AddTrackingObject(actionInformation.Action, false, false);
                        url = actionInformation.ActionUrl.Url;
                        cssClass = string.Format(CultureInfo.InvariantCulture, "{0} clickthrough", cssClass);
                    }
                    else if (actionInformation.Action.ActionType == ActionType.Lead & primaryLeadEnabled)
                    {
                        if (actionInformation.Action.Name == "PrimaryLeadForm")
                        {
                            url = GetLeadFormUrl(product.SiteId, product.Id, "PrimaryLeadForm");
                            cssClass = string.Format(CultureInfo.InvariantCulture, "{0} RequestInfo primary", cssClass);
                        }
                        else if (actionInformation.Action.Name == "SecondaryLeadForm" && secondaryLeadEnabled)
                        {
                            url = GetLeadFormUrl(product.SiteId, product.Id, "SecondaryLeadForm");
                            cssClass = string.Format(CultureInfo.InvariantCulture, "{0} RequestInfo secondary", cssClass);
                        }
                    }
                }
            }
            return url;
        }

        /// <summary>
        /// Looks up the default action for the product, vendor, category and site together, at the
        /// World location.
        /// </summary>
        private ActionInformation GetDefaultActionInformation(int siteId, int categoryId, int vendorId, int productId)
        {
            Dictionary<ContentType, int> actionContents = new Dictionary<ContentType, int>();
            actionContents.Add(ContentType.Product, productId);
            actionContents.Add(ContentType.Vendor, vendorId);
            actionContents.Add(ContentType.Category, categoryId);
            actionContents.Add(ContentType.Site, siteId);
            return _leadService.GetDefaultActionInformation(actionContents, GeoLocation.World);
        }

        /// <summary>
        /// Only the product's first category counts. The result is null when the product has none.
        /// </summary>
        private Category GetCategory(int productId)
        {
            Category category = null;
            ProductCategoryCollection productCategories = _categoryService.GetProductCategoriesForProduct(productId);

            if (productCategories.Count > 0)
            {
                category = _categoryService.GetById(productCategories[0].CategoryId);
            }

            return category;
        }

        /// <summary>
        /// Writes a "Get Info" anchor using the same action rules as a "LeadForm" product link,
        /// with the "button getInfoLink" class as the base. Nothing is written when Parameters is
        /// null.
        /// </summary>
        private void GenerateDefaultActionGetInfoLink(Product product, Vendor manufacturer, HtmlTextWriter htmlWriter)
        {
            string productDetailPageUrl = GetNavigationUrl(product.Id);
            string cssClass = "button getInfoLink";
            ProductVendorInformationCollection productVendorsInfo = _productService.GetProductVendorInformationByProductId(product.Id);

            // The new-window flag follows the same rule as product links: a product from another
            // site opens in a new window.
            if (Parameters != null)
            {
                if (Parameters.CurrentSiteId == product.SiteId)
                {
                    SetActionUrl(productVendorsInfo, product, htmlWriter, false, productDetailPageUrl, cssClass);
                }
                else
                {
                    SetActionUrl(productVendorsInfo, product, htmlWriter, true, productDetailPageUrl, cssClass);
                }

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                htmlWriter.Write("Get Info");
                htmlWriter.RenderEndTag();
            }
        }
        #endregion Methods


    }
}
