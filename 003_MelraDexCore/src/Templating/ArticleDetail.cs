/*
 * Wraps one article, loaded by id through the article service, for template scripts. It exposes
 * HTML renders, links, dates, authors, sections, custom properties and related content. The
 * constructor fetches the article and stores the truncation length and the site the output is for.
 * Sections, authors, image URL and navigation URL are fetched on first read and kept in fields for
 * later calls. Render, RenderSummary and RenderList write markup through an HtmlTextWriter over an
 * invariant-culture StringWriter, pulling ImageUrl, NavigationUrl and the summary from this same
 * object. The related-content methods query content-to-content links and wrap each enabled target
 * in its own detail object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Globalization;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Services;
using MelraDex.Core.Web;
using System.Collections.Specialized;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Helpers;
using MelraDex.Core.Web.UI;
using System.Linq;
using Article = MelraDex.Core.Data.Entities.Article;

namespace MelraDex.Core.Templating
{
    public class ArticleDetail : IBaseScriptingContent
    {
        /// <summary>
        /// The initial 100 is always replaced by the constructor, the only place that sets this
        /// field. So a caller's 0 stays 0, and GetSummary(true) then cuts every non-empty summary
        /// down to "... ".
        /// </summary>
        private int _truncationLength = 100;
        private const string DateTimeFormat = "dddd, MMMM dd, yyyy";

        /// <summary>
        /// Created in the constructor before the article is fetched, and reused later for loading
        /// sections and authors.
        /// </summary>
        private ArticleService _articleService;
        /// <summary>
        /// Cached URLs, where null or empty counts as not yet computed. An article with no link or
        /// no image is therefore looked up again on every read.
        /// </summary>
        private string _navigationUrl;
        private string _imageUrl;

        /// <summary>
        /// The site the output is for; NavigationUrl compares it with the article's own SiteId to
        /// decide whether a cross-site link is needed.
        /// </summary>
        private int _siteId;




        public int TruncationLength
        {
            get
            {
                return _truncationLength;
            }
        }

        public int SiteId
        {
            get
            {
                return this._siteId;
            }
        }

        public int SummaryTextLength
        {
            get
            {
                // Counts the summary only after HTML tags are stripped, whereas GetSummary
                // compares the raw length with tags included.
                return StringHelper.RemoveHtmlTags(Article.Summary).Length;
            }
        }

        private Article _article;
        private AuthorCollection _authors;
        private List<Section> _sections;

        public Article Article
        {
            get
            {
                return _article;
            }
        }

        public List<Section> Sections
        {
            get
            {
                // Sections load on first read and are then reused; an article with no sections
                // keeps its empty list rather than reloading.
                if (_sections == null)
                {
                    LoadArticleSections();
                }
                return _sections;
            }
        }

        public AuthorCollection Authors
        {
            get
            {
                // Cached only once the service returns a non-null collection.
                if (_authors == null)
                {
                    _authors = _articleService.GetAuthorsByArticle(Article.Id);
                }
                return _authors;
            }
        }

        public ArticleDetail(int articleId, int truncationLength, int siteId)
        {
            // The service must exist before GetArticle runs. The article may come back null, which
            // the render and relationship methods check before use.
            _articleService = ServiceFactory.CreateService<ArticleService>();
            _article = _articleService.GetArticle(articleId);
            _truncationLength = truncationLength;

            _siteId = siteId;
        }

        private void LoadArticleSections()
        {
            // The list is created before filling so AddSectionToArticle can append to it, and so
            // later reads of Sections treat it as loaded even when no rows came back.
            _sections = new List<Section>();
            AddSectionToArticle(_articleService.GetArticleSections(Article.Id));
        }

        private void AddSectionToArticle(ArticleSectionCollection sectionsColl)
        {
            // For each stored section the service first fills a DTO, then each field is copied
            // onto the Section type this class exposes. ArticleId and SiteId are taken from the
            // article rather than the DTO.
            foreach (ArticleSection articleSection in sectionsColl)
            {
                MelraDex.Core.Web.Dto.Articles.Section section = new MelraDex.Core.Web.Dto.Articles.Section();
                _articleService.SetBasicSectionData(articleSection, section);

                Section sectionDetail = new Section();
                sectionDetail.CssClass = section.CssClass;
                sectionDetail.DisabledResourceTypes = section.DisabledResourceTypes;
                sectionDetail.EnableChangeCssClass = section.EnableChangeCssClass;
                sectionDetail.EnableResourceReordering = section.EnableResourceReordering;
                sectionDetail.Id = section.Id;
                sectionDetail.IsPopup = section.IsPopup;
                sectionDetail.IsTemplateSection = section.IsTemplateSection;
                sectionDetail.IsTitleOptional = section.IsTitleOptional;
                sectionDetail.Locked = section.Locked;
                sectionDetail.Page = section.Page;
                sectionDetail.PreviewImageCode = section.PreviewImageCode;
                sectionDetail.PreviewImageTitle = section.PreviewImageTitle;
                sectionDetail.Resources = section.Resources;
                sectionDetail.SortOrder = section.SortOrder;
                sectionDetail.TemplateSectionId = section.TemplateSectionId;
                sectionDetail.Title = section.Title;
                sectionDetail.ArticleId = Article.Id;
                sectionDetail.SiteId = Article.SiteId;

                _sections.Add(sectionDetail);
            }
        }

        /// <summary>
        /// Retrieves the Summary html render of this Article.
        /// </summary>
        public string RenderSummary()
        {
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter htmlText = new HtmlTextWriter(sw);

            // With no article, nothing is written and the method returns an empty string.
            if (Article != null)
            {
                htmlText.RenderBeginTag(HtmlTextWriterTag.Table);
                htmlText.RenderBeginTag(HtmlTextWriterTag.Tr);

                string imageurl = ImageUrl;
                if (!String.IsNullOrEmpty(imageurl))
                {
                    // AddAttribute queues attributes for the next RenderBeginTag, so each one must
                    // come right before its tag. The image cell appears only when ImageUrl is
                    // non-empty; otherwise the text cell is the row's only cell.
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
                    htmlText.RenderBeginTag(HtmlTextWriterTag.Td);
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Src, imageurl);
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Title, Article.Title);
                    htmlText.RenderBeginTag(HtmlTextWriterTag.Img);
                    htmlText.RenderEndTag();
                    htmlText.RenderEndTag();
                }

                htmlText.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
                htmlText.RenderBeginTag(HtmlTextWriterTag.Td);

                htmlText.RenderBeginTag(HtmlTextWriterTag.H3);
                htmlText.Write(Article.Title);
                htmlText.RenderEndTag();

                // Gives the truncated summary. With TruncationLength 100, a 150-character summary
                // becomes its first 100 characters plus "... ", 104 in all.
                string summarytext = GetSummary(true);
                if (!String.IsNullOrEmpty(summarytext))
                {
                    htmlText.RenderBeginTag(HtmlTextWriterTag.P);
                    htmlText.Write(summarytext);
                    htmlText.RenderEndTag();
                }

                string navigationurl = NavigationUrl;
                if (!String.IsNullOrEmpty(navigationurl))
                {
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Href, navigationurl);
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Title, Article.Title);
                    htmlText.RenderBeginTag(HtmlTextWriterTag.A);
                    htmlText.Write("read more");
                    htmlText.RenderEndTag();
                }

                htmlText.RenderEndTag(); //td
                htmlText.RenderEndTag(); //tr
                htmlText.RenderEndTag(); //table
            }

            // The text is read out before the writers are disposed.
            string returnValue = sw.ToString();

            sw.Dispose();
            htmlText.Dispose();

            return returnValue;
        }

        /// <summary>
        /// Retrieves the Html render of this Article.
        /// </summary>
        public string Render()
        {
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter htmlText = new HtmlTextWriter(sw);

            // Same layout as RenderSummary, except that GetSummary(false) writes the whole summary
            // with no length limit.
            if (Article != null)
            {
                htmlText.RenderBeginTag(HtmlTextWriterTag.Table);
                htmlText.RenderBeginTag(HtmlTextWriterTag.Tr);

                string imageurl = ImageUrl;
                if (!String.IsNullOrEmpty(imageurl))
                {
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
                    htmlText.RenderBeginTag(HtmlTextWriterTag.Td);
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Src, imageurl);
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Title, Article.Title);
                    htmlText.RenderBeginTag(HtmlTextWriterTag.Img);
                    htmlText.RenderEndTag();
                    htmlText.RenderEndTag();
                }

                htmlText.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
                htmlText.RenderBeginTag(HtmlTextWriterTag.Td);

                htmlText.RenderBeginTag(HtmlTextWriterTag.H3);
                htmlText.Write(Article.Title);
                htmlText.RenderEndTag();

                string summarytext = GetSummary(false);
                if (!String.IsNullOrEmpty(summarytext))
                {
                    htmlText.RenderBeginTag(HtmlTextWriterTag.P);
                    htmlText.Write(summarytext);
                    htmlText.RenderEndTag();
                }

                string navigationurl = NavigationUrl;
                if (!String.IsNullOrEmpty(navigationurl))
                {
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Href, navigationurl);
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Title, Article.Title);
                    htmlText.RenderBeginTag(HtmlTextWriterTag.A);
                    htmlText.Write("read more");
                    htmlText.RenderEndTag();
                }

                htmlText.RenderEndTag(); //td
                htmlText.RenderEndTag(); //tr
                htmlText.RenderEndTag(); //table
            }

            string returnValue = sw.ToString();

            sw.Dispose();
            htmlText.Dispose();

            return returnValue;
        }

        /// <summary>
        /// Retrieves the Html list render of this Article with the Article Title as linktext.
        /// </summary>
        public string RenderList()
        {
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter htmlText = new HtmlTextWriter(sw);

            // A bare anchor with the title as both tooltip and link text, with no table and no
            // image.
            if (Article != null)
            {
                htmlText.AddAttribute(HtmlTextWriterAttribute.Title, Article.Title);
                htmlText.AddAttribute(HtmlTextWriterAttribute.Href, NavigationUrl);
                htmlText.RenderBeginTag(HtmlTextWriterTag.A);
                htmlText.Write(Article.Title);
                htmlText.RenderEndTag();
            }

            string returnValue = sw.ToString();

            sw.Dispose();
            htmlText.Dispose();

            return returnValue;
        }

        /// <summary>
        /// Article's associated image Url.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                // GetImageUrl runs again while the result is empty, such as when the article has
                // no thumbnail code.
                if (String.IsNullOrEmpty(_imageUrl))
                {
                    _imageUrl = GetImageUrl();
                }
                return _imageUrl;
            }
        }

        /// <summary>
        /// Article's NavigateUrl
        /// </summary>
        public string NavigationUrl
        {
            get
            {
                // Picks a link in this order. An external article links through its ExternalUrlId,
                // or stays null without one. A content-based article type links to the first
                // product associated with the article. Any other article links to its own page.
                if (String.IsNullOrEmpty(_navigationUrl) && Article != null)
                {
                    if (Article.IsExternal)
                    {
                        if (Article.ExternalUrlId.HasValue)
                        {
                            _navigationUrl = UrlProvider.GetExternalUrl(Article.ExternalUrlId.Value, null, Article.SiteId);
                        }
                    }
                    else
                    {
                        // Fresh service instances are made here instead of reusing
                        // _articleService.
                        var articleService = ServiceFactory.CreateService<ArticleService>();
                        var contentService = ServiceFactory.CreateService<ContentService>();
                        if (articleService.GetArticleType(Article.TypeId).ContentBased)
                        {
                            // item is content based.  get associated product
                            ContentToContent ctc = contentService.GetContentToContentByContentTypes(Article.SiteId, ContentType.Article, ContentType.Product, Article.Id).FirstOrDefault();
                            // With no associated product the URL stays null and is tried again on
                            // the next read.
                            if (ctc != null)
                            {
                                _navigationUrl = UrlProvider.GenerateFullNavigateUrl(ContentType.Product, ctc.AssociatedContentId, null);
                            }
                        }
                        else
                        {
                            // item is not content based
                            if (Article.SiteId == this.SiteId)
                            {
                                // The article belongs to the site being rendered, so the ordinary
                                // full article URL is used.
                                _navigationUrl = UrlProvider.GenerateFullNavigateUrl(ContentType.Article, Article.Id, null);
                            }
                            else
                            {
                                // The article comes from another site. This looks for an
                                // article-type link on this site whose associated site is the
                                // article's site. When one exists, the URL is built under this
                                // site's base URL so the reader stays on the current site.
                                ContentToContent ctc = contentService.GetContentToContentByContentTypesAssociatedContentId(ContentType.ArticleType, ContentType.ArticleType, Article.TypeId, this.SiteId)
                                    .Where(x => x.AssociatedSiteId == Article.SiteId).FirstOrDefault();

                                if (ctc != null)
                                {
                                    _navigationUrl = UrlProvider.GetSiteUrl(this.SiteId) + UrlProvider.GenerateNavigateUrlForCurrentSite(ContentType.Article, Article.Id, null, this.SiteId); ;
                                }
                                else
                                {
                                    // No such link exists, so it falls back to the same full
                                    // article URL as the same-site case.
                                    _navigationUrl = UrlProvider.GenerateFullNavigateUrl(ContentType.Article, Article.Id, null);
                                }
                            }
                        }
                    }
                }

                return _navigationUrl;
            }
        }

        /// <summary>
        /// Gets Article's associated image url
        /// </summary>
        public string GetImageUrl(string imageSize)
        {
            // Returns an empty string when the article has no thumbnail code or its site cannot be
            // found.
            StringBuilder sbOutput = new StringBuilder();

            MediaService ms = ServiceFactory.CreateService<MediaService>();

            if (!String.IsNullOrEmpty(Article.ThumbnailImageCode))
            {
                var site = ServiceFactory.CreateService<SiteService>().GetSite(Article.SiteId);
                if (site != null)
                {
                    ThumbImagesSize thumbImageSize = ms.GetThumbImageSize(imageSize);
                    // A size name that the media service maps to None falls back to the standard
                    // thumbnail size.
                    if (thumbImageSize == ThumbImagesSize.None)
                    {
                        thumbImageSize = ThumbImagesSize.ThumbnailImage;
                    }
                    sbOutput.Append(ms.GetContentImage(site, ContentType.Article, Article.ThumbnailImageCode, thumbImageSize));
                }
            }

            return sbOutput.ToString();
        }

        private string GetImageUrl()
        {
            // Passes an empty size name, so the size used is whatever GetThumbImageSize gives for
            // an empty string, with None falling back to ThumbnailImage.
            return GetImageUrl(String.Empty);
        }

        private string GetSummary(bool truncate)
        {
            string summary = Article.Summary;

            if (truncate)
            {
                // Only the raw string length counts, tags included, and "... " is appended only
                // when something was actually cut.
                if (summary.Length > TruncationLength)
                {
                    summary = summary.Substring(0, TruncationLength) + "... ";
                }
            }

            return summary;
        }

        public string Truncate(string html, int truncationLength)
        {
            // The empty suffix means nothing is added where the HTML is cut; the length given here
            // is independent of TruncationLength.
            return HtmlHelper.TruncateHtml(html, truncationLength, "");
        }

        public string Substring(string original, int truncationLength)
        {
            // Delegates to the helper that takes a substring after removing tags, using the length
            // passed in rather than TruncationLength.
            return StringHelper.SubstringAfterRemovingHtmlTags(original, truncationLength);
        }

        #region DatePublished

        /// <summary>
        /// This will print a date published.
        /// </summary>
        /// <seealso cref="DateTimeFormat">DateTimeFormat</seealso>
        public string DatePublished(string format)
        {
            // A null or empty format falls back to the long-date pattern above. The invariant
            // culture keeps day and month names the same whatever the server culture.
            if (String.IsNullOrEmpty(format))
            {
                format = DateTimeFormat;
            }

            return Article.DatePublished.ToString(format, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Author(s)

        /// <summary>
        /// This will print an author's full name, stressing on the index
        /// </summary>
        /// <param name="index">the index of the author in the author collection which will be rendered</param>
        /// <returns>The full name of an author if exists.</returns>
        public string AuthorName(int index)
        {
            string outputString = String.Empty;

            // A negative or too-large index gives an empty string instead of throwing; reading
            // Authors here loads the list on first use.
            if (index >= 0)
            {
                if (index < Authors.Count)
                {
                    outputString = Authors[index].FullName;
                }
            }

            return outputString;
        }

        public AuthorCollection AuthorDetails()
        {
            return Authors;
        }

        /// <summary>
        /// This will print a collection of authors for the article. View the method AuthorName for other Rendering possibilities.
        /// </summary>
        public StringCollection AuthorNames()
        {
            // Names keep the collection's order, and an article with no authors gives an empty
            // collection.
            StringCollection names = new StringCollection();
            foreach (Author author in Authors)
            {
                names.Add(author.FullName);
            }

            return names;
        }

        #endregion

        #region Relationships

        public ProductDetailCollection GetRelatedProducts()
        {
            ProductDetailCollection productDetails = new ProductDetailCollection();

            if (Article != null)
            {
                ContentService contentService = ServiceFactory.CreateService<ContentService>();
                // Finds links from products to this article, passing the article id as an
                // invariant string. Disabled links are skipped, and each remaining product is
                // loaded into its own ProductDetail with this article's truncation length.
                ContentToContentCollection collection = contentService.GetContentToContentCollection(ContentType.Product, ContentType.Article, Article.Id.ToString(CultureInfo.InvariantCulture));

                // filter out disabled ones
                foreach (ContentToContent ctc in collection.Where(c => c.Enabled))
                {
                    productDetails.Add(new ProductDetail(ctc.AssociatedContentId, this.TruncationLength));
                }
            }

            return productDetails;
        }

        public CategoryDetailCollection GetRelatedCategories()
        {
            CategoryDetailCollection categoryDetails = new CategoryDetailCollection();

            if (Article != null)
            {
                ContentService contentService = ServiceFactory.CreateService<ContentService>();
                // Same pattern for categories. CategoryDetail turns a truncation length of 0 into
                // 100.
                ContentToContentCollection collection = contentService.GetContentToContentCollection(ContentType.Category, ContentType.Article, Article.Id.ToString(CultureInfo.InvariantCulture));

                // filter out disabled ones
                foreach (ContentToContent ctc in collection.Where(c => c.Enabled))
                {
                    categoryDetails.Add(new CategoryDetail(ctc.AssociatedContentId, this.TruncationLength));
                }
            }

            return categoryDetails;
        }

        public VendorDetailCollection GetRelatedVendors()
        {
            VendorDetailCollection vendorDetails = new VendorDetailCollection();

            if (Article != null)
            {
                ContentService contentService = ServiceFactory.CreateService<ContentService>();
                // Same pattern for vendors; only enabled links produce a VendorDetail.
                ContentToContentCollection collection = contentService.GetContentToContentCollection(ContentType.Vendor, ContentType.Article, Article.Id.ToString(CultureInfo.InvariantCulture));

                // filter out disabled ones
                foreach (ContentToContent ctc in collection.Where(c => c.Enabled))
                {
                    vendorDetails.Add(new VendorDetail(ctc.AssociatedContentId,this.TruncationLength));
                }
            }

            return vendorDetails;
        }

        #endregion

        public string GetSection(int index)
        {
            string outputString = String.Empty;

            // An out-of-range index gives an empty string. A valid index renders that section,
            // passing the article's short title and title.
            if (index >= 0)
            {
                if (index < Sections.Count)
                {
                    outputString = Sections[index].Render(Article.ShortTitle, Article.Title);
                }
            }

            return outputString;
        }

        public string GetCustomPropertyById(int customPropertyId)
        {
            string outputString = String.Empty;
            ArticleCustomProperty articleCustomProperty;
            // A missing property gives an empty string; each call creates its own ArticleService.
            articleCustomProperty = ServiceFactory.CreateService<ArticleService>().GetArticleCustomPropertyById(Article.Id, customPropertyId);
            if (articleCustomProperty != null)
            {
                outputString = articleCustomProperty.CustomPropertyValue;
            }
            return outputString;
        }

        public string GetCustomPropertyByName(string customPropertyName)
        {
            string outputString = String.Empty;
            ArticleCustomProperty articleCustomProperty;
            articleCustomProperty = ServiceFactory.CreateService<ArticleService>().GetArticleCustomPropertyByName(Article.Id, customPropertyName);
            if (articleCustomProperty != null)
            {
                outputString = articleCustomProperty.CustomPropertyValue;
            }
            return outputString;
        }

        public string GetArticleTypeName(bool isUppercase)
        {
            // ToUpper uses the current culture, so the result can differ between server cultures.
            ArticleType articleType = ServiceFactory.CreateService<ArticleService>().GetArticleType(Article.TypeId);
            string articleTypeName = articleType.ArticleTypeName;

            if (isUppercase == true)
            {
                articleTypeName = articleType.ArticleTypeName.ToUpper();
            }

            return articleTypeName;
        }
    }
}
