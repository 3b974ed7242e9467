/*
 * Replaces bracketed tokens in an entity's text properties with values for one article. The
 * constructor loads the article and its site. ResolveTags(object) picks properties marked
 * CustomTagsSupported and passes each non-null value to the string overload. That overload finds
 * tokens such as [ArticleTitle] or [Start Date] and dispatches each one, by reflection, to a
 * private method whose CustomTag name matches. Tokens with no matching handler fall back to
 * site-level custom properties and the article's value for them. Those collections are fetched
 * lazily and cached in fields, and _dateRendered links a Start Date token to a later End Date
 * token.
 */
namespace MelraDex.Core.Web.UI.Articles
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security;
    using System.Text.RegularExpressions;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Helpers;
    using MelraDex.Core.Services;
    using MelraDex.Core.Web.Dto.Articles;
    using MelraDex.Core.Web.UI.Extensions;
    using Article = MelraDex.Core.Data.Entities.Article;

    /// <summary>
    /// One instance serves a single article. The cached property collections and _dateRendered
    /// persist across every ResolveTags call made on the same instance, so the tag state of one
    /// text can affect the next.
    /// </summary>
    internal class CustomTagInterpreter
    {
        /// <summary>
        /// GetTagValue strips these characters from a token, and ResolveTags adds them around a
        /// handler's tag name before comparing.
        /// </summary>
        private const string OpenningTagCharacter = "[";
        private const string ClosingTagCharacter = "]";

        /// <summary>
        /// Two accepted spellings for the names of the custom properties that hold a date range.
        /// The comparisons use ==, which is ordinal and case-sensitive, so a property named "START
        /// DATE" gets no range handling.
        /// </summary>
        private const string StartDateFormat1 = "Start Date";
        private const string StartDateFormat2 = "Start date";
        private const string EndDateFormat1 = "End Date";
        private const string EndDateFormat2 = "End date";

        private int _articleId;
        /// <summary>
        /// Set when a Start Date token rendered a combined range. The next End Date token then
        /// resolves to null, which removes it from the text, and the flag is cleared.
        /// </summary>
        private bool _dateRendered;
        private int _siteId;
        private string _pageName;
        private string _pageTitle;
        /// <summary>
        /// Field initializers run before the constructor body, so this service is ready when the
        /// constructor calls GetArticle.
        /// </summary>
        private ArticleService _articleService = ServiceFactory.CreateService<ArticleService>();
        /// <summary>
        /// Null means not fetched yet; ResolveTagByCustomProperty loads it on first need and reuses
        /// it afterwards.
        /// </summary>
        private CustomPropertyCollection _siteLevelCustomProperties;
        private ArticleCustomPropertyCollection _articleCustomProperties;
        private MediaService _mediaService = ServiceFactory.CreateService<MediaService>();
        private Article _article;
        private Site _site;
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Framework method, Not changing.")]
        private static string GetTagValue(string tag)
        {
            // Replace removes every bracket in the string, not only the outer ones, so "[Start
            // Date]" becomes "Start Date".
            tag = tag.Replace(OpenningTagCharacter, string.Empty);
            tag = tag.Replace(ClosingTagCharacter, string.Empty);
            return tag;
        }

        /// <summary>
        /// Handlers are found by the attribute's tag name, not by the method name. Each takes no
        /// parameters, and its return value is converted to a string by ResolveTags.
        /// </summary>
        [CustomTag("ArticleTitle")]
        private string GetArticleTitle()
        {
            var articleTitle = string.Empty;
            if (_article != null)
            {
                articleTitle = _article.Title;
            }

            return articleTitle;
        }

        /// <summary>
        /// Walks all of the article's custom property values and fetches each one's definition by
        /// id, which is one service call per property. It looks for parseable Start Date and End
        /// Date values.
        /// </summary>
        [CustomTag("DisplayDateRange")]
        private string GetDisplayDateRange()
        {
            string dateRange = string.Empty;
            DateTime startDate = default(DateTime);
            DateTime endDate = default(DateTime);
            var startDateFound = false;
            var endDateFound = false;
            foreach (var articleCustomProperty in _articleService.GetArticleCustomProperties(_articleId))
            {
                var customProperty = _articleService.GetCustomProperty(articleCustomProperty.CustomPropertyId);
                if (customProperty.PropertyName == StartDateFormat1 || customProperty.PropertyName == StartDateFormat2)
                {
                    if (DateTime.TryParse(articleCustomProperty.CustomPropertyValue, out startDate))
                    {
                        startDateFound = true;
                    }
                }

                if (customProperty.PropertyName == EndDateFormat1 || customProperty.PropertyName == EndDateFormat2)
                {
                    if (DateTime.TryParse(articleCustomProperty.CustomPropertyValue, out endDate))
                    {
                        endDateFound = true;
                    }
                }
            }

            // Both dates must have parsed; otherwise the result is an empty string. For example,
            // an article with only a Start Date yields "".
            if (startDateFound & endDateFound)
            {
                dateRange = _articleService.ConvertDateFormat(startDate, endDate);
            }

            return dateRange;
        }

        [CustomTag("PageTitle")]
        private string GetPageTitle()
        {
            // The fallback is the token itself, so when no page title is set the text keeps
            // "[PageTitle]" unchanged.
            var title = "[PageTitle]";
            if (!string.IsNullOrEmpty(_pageTitle))
            {
                title = _pageTitle;
            }

            return title;
        }

        [CustomTag("PageName")]
        private string GetPageName()
        {
            var title = "[PageName]";
            if (!string.IsNullOrEmpty(_pageName))
            {
                title = _pageName;
            }

            return title;
        }

        [CustomTag("DatePublished")]
        private string GetDatePublished()
        {
            // ToShortDateString formats with the current culture's short date pattern.
            return _article.DatePublished.ToShortDateString();
        }

        [CustomTag("ArticleShortTitle")]
        private string GetArticleShortTitle()
        {
            string articleShortTitle = string.Empty;
            if (_article != null)
            {
                articleShortTitle = _article.ShortTitle;
            }

            return articleShortTitle;
        }

        [CustomTag("ArticleId")]
        private string GetArticleId()
        {
            string articleId = string.Empty;
            if (_article != null)
            {
                articleId = _article.Id.ToString(CultureInfo.InvariantCulture);
            }

            return articleId;
        }

        [CustomTag("ArticleSynopsis")]
        private string GetArticleSynopsis()
        {
            string articleSynopsis = string.Empty;
            if (_article != null)
            {
                articleSynopsis = _article.Summary;
            }

            return articleSynopsis;
        }

        [CustomTag("BoothNumber")]
        private string GetBoothNumber()
        {
            string boothNumber = string.Empty;
            if (_article != null)
            {
                // Returns an empty string when the article has no exhibition vendor.
                ExhibitionVendor exhibitionVendor = ServiceFactory.CreateService<ExhibitionService>().GetExhibitionVendorByArticle(_article.Id);
                if (exhibitionVendor != null)
                {
                    boothNumber = exhibitionVendor.Booth;
                }
            }

            return boothNumber;
        }

        [CustomTag("ExhibitionVendorImage")]
        private string GetExhibitionVendorImage()
        {
            // The token is kept when the article or site is missing, or when the article has no
            // exhibition vendor.
            var imageTag = "[ExhibitionVendorImage]";
            if (_article != null && _site != null)
            {
                var exhibitionService = ServiceFactory.CreateService<ExhibitionService>();
                var exhibitionVendor = exhibitionService.GetExhibitionVendorByArticle(_article.Id);
                if (exhibitionVendor != null)
                {
                    // The image URL comes from the media service for the vendor's logo name. The
                    // output is a single img element with class ExhibitionVendorImage.
                    var url = _mediaService.GetContentImage(_site, ContentType.ExhibitionVendor, exhibitionVendor.LogoName);
                    using (StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture))
                    {
                        HtmlTextWriter writer = new HtmlTextWriter(stringWriter);

                        // HtmlTextWriter queues these attributes and applies them to the next
                        // RenderBeginTag, so they have to come before that call.
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "ExhibitionVendorImage");
                        writer.AddAttribute(HtmlTextWriterAttribute.Src, url);
                        writer.RenderBeginTag(HtmlTextWriterTag.Img);
                        writer.RenderEndTag();
                        imageTag = stringWriter.ToString();
                    }
                }
            }

            return imageTag;
        }

        [CustomTag("AssociatedVendors")]
        private string GetAssociatedVendors()
        {
            // The token is kept only when the article or site is missing. If there are no
            // associations, nothing is written and the result becomes an empty string.
            var htmlString = "[AssociatedVendors]";
            if (_article != null && _site != null)
            {
                using (StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture))
                {
                    HtmlTextWriter writer = new HtmlTextWriter(stringWriter);

                    var contentService = ServiceFactory.CreateService<ContentService>();
                    var productService = ServiceFactory.CreateService<ProductService>();
                    var contentToContents = contentService.GetContentToContentCollection(ContentType.Vendor, ContentType.Article, _article.Id.ToString(CultureInfo.InvariantCulture));
                    // The ul is written only when at least one association exists. Missing or
                    // disabled vendors are skipped, so the list can still end up with no items.
                    if (contentToContents.Count > 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "associatedVendors");
                        writer.RenderBeginTag(HtmlTextWriterTag.Ul);

                        foreach (var contentToContent in contentToContents)
                        {
                            var vendor = productService.GetVendor(contentToContent.AssociatedContentId);
                            if (vendor != null && vendor.Enabled)
                            {
                                // The li is opened before the attributes are added, so the queued
                                // href and title land on the anchor rather than on the li.
                                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                                var url = UrlProvider.GenerateFullNavigateUrl(ContentType.Vendor, contentToContent.AssociatedContentId);
                                writer.AddAttribute(HtmlTextWriterAttribute.Href, url);
                                writer.AddAttribute(HtmlTextWriterAttribute.Title, vendor.Name);
                                writer.RenderBeginTag(HtmlTextWriterTag.A);
                                writer.WriteEncodedText(vendor.Name);
                                writer.RenderEndTag();
                                writer.RenderEndTag();
                            }
                        }

                        writer.RenderEndTag();
                    }

                    htmlString = stringWriter.ToString();
                }
            }

            return htmlString;
        }

        [CustomTag("ArticleType")]
        private string GetArticleType()
        {
            string articleType = string.Empty;
            if (_article != null)
            {
                var type = _articleService.GetArticleType(_article.TypeId);
                if (type != null)
                {
                    articleType = type.ArticleTypeName;
                }
            }

            return articleType;
        }

        [CustomTag("AuthorDetail")]
        private string GetAuthorDetail()
        {
            // Returned unchanged when the article or site is missing. In that case nothing is
            // written to the writer.
            var htmlString = "[AuthorDetail]";
            using (StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture))
            {
                HtmlTextWriter writer = new HtmlTextWriter(stringWriter);
                if (_article != null && _site != null)
                {
                    var articleTypeParameterCollection = _articleService.GetArticleTypeParameters(_article.TypeId);
                    // This settings string decides which author fields are rendered, in the order
                    // AuthorDisplaySettings.GetAuthorDisplaySetting yields them.
                    var settings = articleTypeParameterCollection.GetParameterValue(ParameterType.AuthorDisplaySettings);

                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "ArticleDetailAuthorDetails");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    // The author markup is built by its own writer and written raw into this div.
                    writer.Write(this.RenderArticleAuthorDetails(_article.Id, settings));
                    writer.RenderEndTag();

                    htmlString = stringWriter.ToString();
                }

                return htmlString;
            }
        }

        /// <summary>
        /// Produces one div with class author per author of the article, and inside it one block
        /// per configured data item. If the settings are null or empty, it returns an empty string
        /// and writes no author at all.
        /// </summary>
        private string RenderArticleAuthorDetails(int articleId, string authorDisplaySettings)
        {
            var authors = _articleService.GetAuthorsByArticle(articleId);
            var siteService = ServiceFactory.CreateService<SiteService>();
            using (StringWriter stringWriter = new StringWriter(CultureInfo.CurrentCulture))
            {
                HtmlTextWriter writer = new HtmlTextWriter(stringWriter);

                if (!string.IsNullOrEmpty(authorDisplaySettings))
                {
                    foreach (var author in authors)
                    {
                        var authorClassName = "author";

                        writer.AddAttribute(HtmlTextWriterAttribute.Class, authorClassName);

                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        foreach (var authorDataItem in AuthorDisplaySettings.GetAuthorDisplaySetting(authorDisplaySettings))
                        {
                            // The link target is the site service's fixed URL for the author,
                            // expanded to a full URL.
                            var authorNavigationUrl = UrlProvider.GenerateFullNavigateUrl(siteService.GetFixedUrl(ContentType.Author, author.Id));
                            this.DisplayAuthorInformation(authorDataItem, author, writer, authorNavigationUrl);
                        }

                        writer.RenderEndTag();
                    }
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Appends the markup for one data item to the shared writer, so the output follows the
        /// order in which the caller passes the items.
        /// </summary>
        private void DisplayAuthorInformation(AuthorDataItem authorDataItem, Author author, HtmlTextWriter writer, string authorNavigationUrl)
        {
            switch (authorDataItem)
            {
                case AuthorDataItem.AuthorName:
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "name");
                    // Class, the schema.org item property and rel are all queued, so they go on
                    // the div opened next.
                    writer.AddSchemaDotOrgItemProp("author");
                    writer.AddAttribute(HtmlTextWriterAttribute.Rel, "author");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    if (!string.IsNullOrEmpty(authorNavigationUrl))
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "authorArticleLink");
                        // Authors from this site open in the same window. Authors from another
                        // site get target _blank.
                        if (_siteId == author.SiteId)
                        {
                            writer.AddAttribute(HtmlTextWriterAttribute.Href, authorNavigationUrl);
                        }
                        else
                        {
                            writer.AddAttribute(HtmlTextWriterAttribute.Href, authorNavigationUrl);
                            writer.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
                        }

                        writer.RenderBeginTag(HtmlTextWriterTag.A);
                        writer.WriteEncodedText(author.FullName);
                        writer.RenderEndTag();
                    }
                    else
                    {
                        writer.WriteEncodedText(author.FullName);
                    }

                    writer.RenderEndTag();
                    break;
                case AuthorDataItem.Position:
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "position");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    writer.WriteEncodedText(author.Position);
                    writer.RenderEndTag();
                    break;
                case AuthorDataItem.Department:
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "department");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    writer.WriteEncodedText(author.Department);
                    writer.RenderEndTag();
                    break;
                case AuthorDataItem.Organization:
                    var organizationClassName = "organization org";
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, organizationClassName);
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    writer.WriteEncodedText(author.Organization);
                    writer.RenderEndTag();
                    break;
                case AuthorDataItem.AboutAuthor:
                    // The About link is written only for an author from this site who has a URL.
                    // Otherwise this item writes nothing.
                    if (!string.IsNullOrEmpty(authorNavigationUrl) && _siteId == author.SiteId)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "aboutAuthor");
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        string aboutAuthorClssName = "authorArticleLink fn";
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, aboutAuthorClssName);
                        writer.AddAttribute(HtmlTextWriterAttribute.Href, authorNavigationUrl);
                        writer.RenderBeginTag(HtmlTextWriterTag.A);
                        writer.WriteEncodedText(EnumHelper.AuthorDisplaySettings(authorDataItem));
                        writer.RenderEndTag();
                        writer.RenderEndTag();
                    }

                    break;
                // Image, and any value not listed, produce no output.
                case AuthorDataItem.Image:
                    break;
                default:
                    break;
            }
        }

        [CustomTag("ExhibitionVendor")]
        private string GetExhibitionVendor()
        {
            // Unlike the other fallbacks, this text contains a space and so does not equal the
            // matched token "[ExhibitionVendor]". When it is used, it replaces the token.
            var htmlString = "[Exhibition Vendor]";
            if (_article != null)
            {
                var productService = ServiceFactory.CreateService<ProductService>();
                var exhibitionService = ServiceFactory.CreateService<ExhibitionService>();
                var exhibitionVendor = exhibitionService.GetExhibitionVendorByArticle(_article.Id);
                if (exhibitionVendor != null)
                {
                    // Returns the vendor's name as plain text, without wrapping markup.
                    var vendor = productService.GetVendor(exhibitionVendor.VendorId);
                    htmlString = vendor.Name;
                }
            }

            return htmlString;
        }

        [CustomTag("AssociatedProducts")]
        private string GetAssociatedProductLinks()
        {
            // Same rules as AssociatedVendors, but for products. The token is kept only when the
            // article or site is missing; with no associations the result is empty.
            var htmlString = "[AssociatedProducts]";
            if (_article != null && _site != null)
            {
                using (StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture))
                {
                    HtmlTextWriter writer = new HtmlTextWriter(stringWriter);

                    var contentService = ServiceFactory.CreateService<ContentService>();
                    var productService = ServiceFactory.CreateService<ProductService>();
                    var contentToContents = contentService.GetContentToContentCollection(ContentType.Product, ContentType.Article, _article.Id.ToString(CultureInfo.InvariantCulture));
                    if (contentToContents.Count > 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "associatedProducts");
                        writer.RenderBeginTag(HtmlTextWriterTag.Ul);

                        foreach (var contentToContent in contentToContents)
                        {
                            var product = productService.GetProduct(contentToContent.AssociatedContentId);
                            if (product != null && product.Enabled)
                            {
                                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                                var url = UrlProvider.GenerateFullNavigateUrl(ContentType.Product, contentToContent.AssociatedContentId);
                                writer.AddAttribute(HtmlTextWriterAttribute.Href, url);
                                writer.AddAttribute(HtmlTextWriterAttribute.Title, product.Name);
                                writer.RenderBeginTag(HtmlTextWriterTag.A);
                                writer.WriteEncodedText(product.Name);
                                writer.RenderEndTag();
                                writer.RenderEndTag();
                            }
                        }

                        writer.RenderEndTag();
                    }

                    htmlString = stringWriter.ToString();
                }
            }

            return htmlString;
        }

        /// <summary>
        /// Produces the comma-separated ids of the products linked to the article. Unlike
        /// AssociatedProducts, it does not check whether the products exist or are enabled, and it
        /// keeps the token when there are no associations.
        /// </summary>
        [CustomTag("AssociatedProductIds")]
        private string GetAssociatedProductIds()
        {
            var htmlString = "[AssociatedProductIds]";
            if (_article != null && _site != null)
            {
                using (new StringWriter(CultureInfo.InvariantCulture))
                {
                    var contentService = ServiceFactory.CreateService<ContentService>();
                    var contentToContents = contentService.GetContentToContentCollection(ContentType.Product, ContentType.Article, _article.Id.ToString(CultureInfo.InvariantCulture));
                    if (contentToContents.Count > 0)
                    {
                        htmlString = StringHelper.GetCommaSeparatedString(contentToContents, a => a.AssociatedContentId);
                    }
                }
            }

            return htmlString;
        }

        /// <summary>
        /// The article must exist, because _article.SiteId is read right away; a null article makes
        /// the constructor throw.
        /// </summary>
        public CustomTagInterpreter(int siteId, int articleId, string pageName, string pageTitle)
        {
            _articleId = articleId;
            _siteId = siteId;
            _pageName = pageName;
            _pageTitle = pageTitle;
            _article = _articleService.GetArticle(articleId);
            var siteService = ServiceFactory.CreateService<SiteService>();
            // The site comes from the article's own SiteId. The siteId argument is used
            // separately, for site-level custom properties and for the same-site author checks.
            _site = siteService.GetSite(_article.SiteId);
        }

        public void ResolveTags(object entity)
        {
            // Checks every public instance property. Only those marked CustomTagsSupported are
            // rewritten.
            foreach (PropertyInfo propertyInfo in entity.GetType().GetProperties())
            {
                object[] attributes = propertyInfo.GetCustomAttributes(typeof(CustomTagsSupportedAttribute), false);
                if (attributes != null && attributes.Length != 0)
                {
                    // The value is converted with ToString and written back as a string, so each
                    // marked property must be settable and accept a string. A null value is
                    // written back as null.
                    object propertyValue = propertyInfo.GetValue(entity, null);
                    if (propertyValue != null)
                    {
                        propertyValue = ResolveTags(propertyValue.ToString());
                    }

                    propertyInfo.SetValue(entity, propertyValue, null);
                }
            }
        }

        private string ResolveTags(string data)
        {
            // Matches a bracketed run of word characters, optionally several words separated by
            // single spaces. For example, "[ArticleTitle]" and "[Start Date]" match, but "[
            // Start]" and "[a-b]" do not.
            Regex regex = new Regex(@"[\[]\w+(\s\w+)*[\]]");
            // The matches are taken from the input as it was passed in. Reassigning data does not
            // change which tokens are visited.
            foreach (Match match in regex.Matches(data))
            {
                var isCustomTagResolved = false;
                // Every non-public instance method is scanned for every match. The loop does not
                // stop at the first hit.
                foreach (MethodInfo methodInfo in GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    object[] attributes = methodInfo.GetCustomAttributes(typeof(CustomTagAttribute), false);
                    if (attributes != null && attributes.Length != 0)
                    {
                        CustomTagAttribute customTagAttribute = (CustomTagAttribute)attributes[0];

                        // The comparison is case-insensitive, so "[articletitle]" also runs the
                        // ArticleTitle handler.
                        if (match.Value.ToLowerInvariant() == string.Concat(OpenningTagCharacter, customTagAttribute.TagName.ToLowerInvariant(), ClosingTagCharacter))
                        {
                            // String.Replace replaces every occurrence, so a repeated token is
                            // filled in on its first match; later matches of the same token find
                            // nothing to replace. A handler that returns null puts an empty string
                            // in place of the token.
                            data = data.Replace(match.Value, Convert.ToString(methodInfo.Invoke(this, null), CultureInfo.CurrentCulture));
                            isCustomTagResolved = true;
                        }
                    }
                }

                // Only tokens with no handler fall back to custom properties.
                if (!isCustomTagResolved)
                {
                    string replacementData = this.ResolveTagByCustomProperty(match.Value);
                    // A null replacement gets through this check, and String.Replace with a null
                    // value deletes the token. This is how a paired End Date disappears.
                    if (replacementData != match.Value)
                    {
                        data = data.Replace(match.Value, replacementData);
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Looks up the site-level property whose name matches the token's inner text,
        /// case-insensitively, so "[start date]" finds "Start Date". If nothing matches, the token
        /// text itself is returned, after escaping.
        /// </summary>
        private string ResolveTagByCustomProperty(string tag)
        {
            string propertyValueForTag = tag;

            if (_siteLevelCustomProperties == null)
            {
                _siteLevelCustomProperties = _articleService.GetCustomProperties(_siteId);
            }

            // SingleOrDefault throws InvalidOperationException if two site properties share a name
            // that differs only in case.
            CustomProperty matchingCustomProperty = _siteLevelCustomProperties.SingleOrDefault(property => property.PropertyName.ToLowerInvariant() == GetTagValue(tag).ToLowerInvariant());
            if (matchingCustomProperty != null)
            {
                if (_articleCustomProperties == null)
                {
                    _articleCustomProperties = _articleService.GetArticleCustomProperties(_articleId);
                }

                // Finds the article's value for that property. The same rule applies: more than
                // one value for the same property id throws.
                ArticleCustomProperty targetProperty = _articleCustomProperties.SingleOrDefault(articleProperty => articleProperty.CustomPropertyId == matchingCustomProperty.Id);
                if (targetProperty != null)
                {
                    // DateTime-typed properties whose values parse are formatted. Values that fail
                    // to parse are passed through as raw text.
                    if (matchingCustomProperty.PropertyDataType == "System.DateTime")
                    {
                        DateTime dateTime;
                        if (DateTime.TryParse(targetProperty.CustomPropertyValue, out dateTime))
                        {
                            var customProperty = _articleService.GetCustomProperty(targetProperty.CustomPropertyId);

                            // For a Start Date, the first parseable End Date among the article's
                            // values turns the result into a range built by ConvertDateFormat, and
                            // _dateRendered is set so the End Date token can be dropped.
                            if (customProperty.PropertyName == StartDateFormat1 || customProperty.PropertyName == StartDateFormat2)
                            {
                                foreach (var articleCustomProperty in _articleCustomProperties)
                                {
                                    var matchingProperty = _articleService.GetCustomProperty(articleCustomProperty.CustomPropertyId);
                                    if (matchingProperty.PropertyName == EndDateFormat1 || matchingProperty.PropertyName == EndDateFormat2)
                                    {
                                        DateTime endDateTime;
                                        if (DateTime.TryParse(articleCustomProperty.CustomPropertyValue, out endDateTime))
                                        {
                                            propertyValueForTag = _articleService.ConvertDateFormat(dateTime, endDateTime);
                                            _dateRendered = true;
                                            break;
                                        }
                                    }
                                }

                                // Without a paired End Date, the start date alone is formatted
                                // with the current culture's long date pattern ("D").
                                if (!_dateRendered)
                                {
                                    propertyValueForTag = dateTime.ToString("D", DateTimeFormatInfo.CurrentInfo);
                                }
                            }
                            else
                            {
                                if (customProperty.PropertyName == EndDateFormat1 || customProperty.PropertyName == EndDateFormat2)
                                {
                                    // The End Date is dropped only if a Start Date token was
                                    // matched earlier. If [End Date] appears first, it renders as
                                    // a single date, and the later Start Date still renders the
                                    // full range.
                                    if (_dateRendered)
                                    {
                                        _dateRendered = false;
                                        // Returns before escaping, with null, so the caller
                                        // deletes the token.
                                        return null;
                                    }
                                }

                                propertyValueForTag = dateTime.ToString("D", DateTimeFormatInfo.CurrentInfo);
                            }
                        }
                        else
                        {
                            propertyValueForTag = targetProperty.CustomPropertyValue;
                        }
                    }
                    else
                    {
                        propertyValueForTag = targetProperty.CustomPropertyValue;
                    }
                }
            }

            // Every other result, including an unmatched token, goes through the article-section
            // XML conversion and then SecurityElement.Escape. Escape turns <, >, &, " and ' into
            // entities.
            return this.EscapeXMLIncompatibleCharacters(propertyValueForTag);
        }

        private string EscapeXMLIncompatibleCharacters(string text)
        {
            return SecurityElement.Escape(StringHelper.GetArticleSectionXmlCompatibleText(text));
        }
    }
}
