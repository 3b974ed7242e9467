/*
 * Turns article DTOs into HTML strings. GetRenderedResource chooses a plugin by resource type,
 * sets its printer-friendly, preview and parameter settings, and returns the plugin's markup.
 * GetRenderedSectionHeader opens wrapper divs that GetRenderedSectionFooter must later close, with
 * the section's resources written in between. GetPrinterFriendlyArticleHtml and
 * GetArticlePreviewHtml walk the sections and resources in this way, and each either skips or
 * replaces with placeholders the resource types that cannot be rendered in its mode.
 * ComposeArticleHeading leaves a container div open, which the printer-friendly builder closes at
 * the end.
 */
namespace MelraDex.Core.Web.UI.Articles
{
    using System;
    using System.Text;
    using System.Web.UI;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Helpers;
    using MelraDex.Core.Services;
    using MelraDex.Core.Web.UI.Articles.Plugin;
    using MelraDex.Core.Web.UI.Articles.Parameters;
    using System.IO;
    using System.Globalization;
    using MelraDex.Core.Data.Entities.Parameters;
    using Dto = MelraDex.Core.Web.Dto.Articles;


    /// <summary>
    /// A helper class for rendering article sections and resources as HTML.
    /// </summary>
    public static class RenderingEngine
    {
        /// <summary>
        /// Generates and gets the HTML.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="siteId">The website id.</param>
        /// <returns>returns the HTML</returns>
        public static string GetRenderedResource(int articleId, Dto.Resource resource, int siteId, bool isPrinterFriendly, bool isPreview, RenderingParameters parameters, string pageName, string pageTitle)
        {

            // Only one append ever happens, so the result is either the plugin's processed output
            // or an empty string.
            StringBuilder sb = new StringBuilder();
            IArticlePlugin plugin = null;

            // Any resource type without a case here leaves plugin null, and the method then
            // returns an empty string.
            switch (resource.ResourceType)
            {
                case ResourceType.Video:
                    plugin = new Video();
                    ((Video)plugin).IsPrinterFriendly = isPrinterFriendly;
                    break;

                case ResourceType.FlashFile:
                    plugin = new Flash();
                    ((Flash)plugin).IsPrinterFriendly = isPrinterFriendly;
                    break;

                case ResourceType.Image:
                    // Image receives no printer-friendly or preview flag, so it renders the same
                    // way in every mode.
                    plugin = new Image();
                    break;

                case ResourceType.EmbeddedCode:
                    plugin = new EmbededCode();
                    ((EmbededCode)plugin).IsPrinterFriendly = isPrinterFriendly;
                    break;

                case ResourceType.RelatedCategory:
                    RelatedCategories relatedcategory = new RelatedCategories();
                    if (parameters != null)
                    {
                        // The cast throws InvalidCastException if a caller passes a
                        // RenderingParameters of another subclass. When parameters is null, the
                        // plugin keeps whatever default Parameters it has.
                        relatedcategory.Parameters = (RelatedCategoryRenderingParameters)parameters;
                    }
                    plugin = relatedcategory;                       
                    break;

                case ResourceType.RelatedProduct:
                    RelatedProduct relatedProduct = new RelatedProduct();
                    relatedProduct.IsPreview = isPreview;
                    relatedProduct.IsPrinterFriendly = isPrinterFriendly;
                    // RelatedProduct always ends up with non-null Parameters; with no caller
                    // parameters it falls back to a fresh set whose Location is World.
                    if (parameters != null)
                    {
                        relatedProduct.Parameters = (RelatedProductRenderingParameters)parameters;
                    }
                    else
                    {
                        relatedProduct.Parameters = new RelatedProductRenderingParameters();
                        relatedProduct.Parameters.Location = GeoLocation.World;
                    }
                    plugin = relatedProduct;                   
                    break;

                case ResourceType.Link:
                    plugin = new Link();
                    ((Link)plugin).IsPreview = isPreview;
                    ((Link)plugin).IsPrinterFirendly = isPrinterFriendly;
                    break;

                case ResourceType.Text:
                    plugin = new Text();
                    ((Text)plugin).IsPrinterFriendly = isPrinterFriendly;
                    ((Text)plugin).IsPreview = isPreview;
                    break;

                case ResourceType.Advertisement:
                    plugin = new Advertisement();
                    ((Advertisement)plugin).IsPrinterFriendly = isPrinterFriendly;
                    break;

                // ArticleList, RelatedVendors and Rating get no mode flags, so the
                // printer-friendly and preview settings do not reach them.
                case ResourceType.ArticleList:
                    plugin = new ArticleList();                                     
                    break;

                case ResourceType.Metadata:
                    MetaData md = new MetaData();
                    if (parameters != null)
                    {
                        md.Parameters = (MetadataRenderingParameters)parameters;
                    }
                    md.IsPrinterFriendly = isPrinterFriendly;
                    plugin =  md;
                    break;

                case ResourceType.RelatedVendor:
                    plugin = new RelatedVendors();
                    break;

                case ResourceType.Rating:
                    plugin = new Rating();
                    break;
            }

            if (plugin != null)
            {
                // The plugin's output goes through StringHelper.RestoreArticleSectionNormalText
                // before it is returned; GetRenderedVideo does not take this step.
                sb.Append(StringHelper.RestoreArticleSectionNormalText(plugin.GenerateHTML(articleId, resource, siteId, pageName, pageTitle)));
            }

            return sb.ToString(); ;
        }


        /// <summary>
        /// Always renders with a Video plugin, whatever the resource's type, with
        /// BrightcoveUrlRendered set. The player id is overridden only when a non-empty one is
        /// passed, so an empty or null argument keeps the Video default.
        /// </summary>
        public static string GetRenderedVideo(int articleId, Dto.Resource resource, int siteId, bool isPrinterFriendly, string pageName, string pageTitle, string brightCovePlayerId)
        {


            StringBuilder sb = new StringBuilder();
            IArticlePlugin plugin = null;

            Video vid = new Video();

            vid.IsPrinterFriendly = isPrinterFriendly;
            vid.BrightcoveUrlRendered = true;
            if (!string.IsNullOrEmpty(brightCovePlayerId))
            {
                vid.BrightcovePlayerId = brightCovePlayerId;
            }
            plugin = vid;

            // vid was just assigned, so this check always passes.
            if (plugin != null)
            {
                sb.Append(plugin.GenerateHTML(articleId, resource, siteId, pageName, pageTitle));
            }

            return sb.ToString(); ;
        }


        /// <summary>
        /// Builds and gets the section header markup.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="siteId">The website ID.</param>
        /// <returns>returns the section header HTML</returns>
        public static string GetRenderedSectionHeader(int articleId, Dto.Section section, int siteId, bool isPrinterFriendly, string pageName, string pageTitle)
        {
            // Tag resolution runs on the section before any of its fields are read below.
            var customTagInterpreter = new CustomTagInterpreter(siteId,
                articleId, pageName, pageTitle);
            customTagInterpreter.ResolveTags(section);

            var siteService = ServiceFactory.CreateService<SiteService>();
            // The site is needed only for the popup preview image, but it is fetched for every
            // section.
            var site = siteService.GetSite(siteId);

            StringWriter textWriter = new StringWriter(CultureInfo.CurrentCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(textWriter);

            // Popup takes precedence over toggle, and printer-friendly output disables both. A
            // popup section gets its preview image, then an outer jqmWindow div that is left open
            // for the footer.
            if (section.IsPopup && !isPrinterFriendly)
            {
                htmlWriter.Write(RenderPreviewImage(section, site));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "jqmWindow");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "section" + section.Id.ToString());
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            }
            else if (section.ToggleSection && !isPrinterFriendly)
            {
                // A toggle section gets its clickable toggle text, then an outer div hidden with
                // display:none that is left open for the footer. The client-side toggle script is
                // expected to reveal it.
                htmlWriter.Write(RenderToggleSection(section));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "tonggleSection");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "section" + section.Id.ToString());
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Style, "display:none;");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            }

            // Every path opens exactly one main div named and identified as section plus the Id,
            // which is why the footer always writes one closing div. In normal mode the class
            // attribute appears only when CssClass is set.
            if (!isPrinterFriendly)
            {
                string cssClassName = string.Empty;
                if (!string.IsNullOrEmpty(section.CssClass))
                {
                    cssClassName = section.CssClass;
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "section" + section.Id.ToString());
                if (!string.IsNullOrEmpty(cssClassName))
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClassName);
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "section" + section.Id.ToString());
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            }
            else
            {
                string cssClassName = string.Empty;
                if (!string.IsNullOrEmpty(section.CssClass))
                {
                    // The leading space separates the extra class from the fixed one: CssClass
                    // "note" gives class "PrinterFriendlySection note", and an empty CssClass
                    // gives just "PrinterFriendlySection".
                    cssClassName = " " + section.CssClass;
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "section" + section.Id.ToString());
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "PrinterFriendlySection" + cssClassName);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "section" + section.Id.ToString());
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            }
          

                // The title is written as is inside an H2, so any markup in it is kept in the
                // output.
                if (!string.IsNullOrEmpty(section.Title))
                {
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.H2);
                    htmlWriter.Write(section.Title);
                    htmlWriter.RenderEndTag();
                }
            
            // The returned string deliberately leaves one or two divs open;
            // GetRenderedSectionFooter must be called with the same section and printer-friendly
            // flag to close them.
            return textWriter.ToString();
        }

        /// <summary>
        /// Builds and gets the section footer markup.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <returns>returns the section footer HTML</returns>
        public static string GetRenderedSectionFooter(Dto.Section section, bool isPrinterFriendly)
        {
            StringWriter textWriter = new StringWriter(CultureInfo.CurrentCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(textWriter);

            // The header was written by a different HtmlTextWriter, so this writer's tag stack
            // knows nothing of those divs and they must be closed with literal strings. For a
            // popup, this first literal closes the main div. The Cancel button div is then
            // rendered inside the still-open jqmWindow, and the closing div below ends the
            // jqmWindow.
            if (section.IsPopup && !isPrinterFriendly)
            {
                htmlWriter.Write("</div>");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "Button");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "Cancel");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "btnCanclesection" + section.Id.ToString());
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                htmlWriter.RenderEndTag();

                htmlWriter.RenderEndTag();
            }
            else if (section.ToggleSection && !isPrinterFriendly)
            {
                // For a toggle section, this closes the main div, and the closing div below ends
                // the hidden toggle wrapper.
                htmlWriter.Write("</div>");
            }

            // In the plain case this is the only close and ends the main div; in the popup and
            // toggle cases it ends the outer wrapper.
            htmlWriter.Write("</div>");

            return textWriter.ToString();
        }

        /// <summary>
        /// This method is to build and get the preview image markup for popup sections.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <returns>returns the preview image HTML</returns>
        private static string RenderPreviewImage(Dto.Section section, Site site)
        {
            MediaService mediaService = ServiceFactory.CreateService<MediaService>();

            StringWriter textWriter = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(textWriter);

            // The image URL is resolved from the section's preview image code against the given
            // site, so site must be non-null here.
            string previewImageUrl = mediaService.GetContentImage(site, ContentType.Article, section.PreviewImageCode);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "sectionPreviewImage_" + section.Id.ToString(CultureInfo.InvariantCulture));
            // The click handler is passed the same section plus Id string that the header gives
            // the popup's jqmWindow div.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Onclick, "VP.ArticleDetail.PopupSection('section" + section.Id.ToString() + "')");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "popupPreview");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "popupPreview");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, previewImageUrl);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, section.PreviewImageTitle);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, section.PreviewImageTitle);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
            htmlWriter.RenderEndTag();
            htmlWriter.RenderEndTag();

            return textWriter.ToString();
        }

        /// <summary>
        /// Gets the printer friendly HTML.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="siteId">The website id.</param>
        /// <returns>returns the printer friendly HTML</returns>
        public static string GetPrinterFriendlyArticleHtml(int articleId, int siteId, string pageName, string pageTitle)
        {
            // The configuration entity supplies the sections and resources, while the article
            // entity supplies the Id handed to the section headers.
            var articleService = ServiceFactory.CreateService<ArticleService>();
            var articleDto = articleService.GetArticleConfigurationEntity(articleId);
            var article = articleService.GetArticle(articleId);

            StringWriter textWriter = new StringWriter(CultureInfo.CurrentCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(textWriter);

            // Compose article heading for printer friendly page
            string articleHead = ComposeArticleHeading(articleId, siteId);
            // The heading leaves its article container div open; the closing div at the end of
            // this method matches it.
            htmlWriter.Write(articleHead);

            // Render the sections of the article
            foreach (Dto.Section section in articleDto.Sections)
            {
                // Render section header
                htmlWriter.Write(GetRenderedSectionHeader(article.Id, section, siteId, true, pageName, pageTitle));

                // Render the resources of the section
                foreach (Dto.Resource resource in section.Resources)
                {
                    switch (resource.ResourceType)
                    {
                        // Lead forms are left out of the printed page entirely.
                        case ResourceType.LeadForm:
                            break;

                        // Article tools are replaced by a one-item list holding a Print link that
                        // calls window.print(). The attributes are added after the li is opened,
                        // so they land on the anchor.
                        case ResourceType.ArticleTools:
                             htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);
                             htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);
                             htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleToolsPrint");
                             htmlWriter.AddAttribute(HtmlTextWriterAttribute.Onclick, "window.print();");
                             htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                             htmlWriter.WriteEncodedText("Print");
                             htmlWriter.RenderEndTag();
                             htmlWriter.RenderEndTag();
                             htmlWriter.RenderEndTag();
                            break;

                        default:
                            // Every other resource renders as printer friendly and not preview,
                            // with null parameters. For example, RelatedProduct falls back to its
                            // World location default.
                            htmlWriter.Write(GetRenderedResource(articleId, resource, siteId, true, false, null, pageName, pageTitle));
                            break;
                    }
                }

                // Render section footer
                htmlWriter.Write(GetRenderedSectionFooter(section, true));
            }

            // Close the article container opened in the heading markup
            htmlWriter.Write("</div>");

            return textWriter.ToString();
        }

        /// <summary>
        /// Gets the article preview HTML.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <param name="siteId">The website id.</param>
        /// <returns>returns the html HTML</returns>
        public static string GetArticlePreviewHtml(Dto.Article article, int siteId, string pageName, string pageTitle)
        {
            StringWriter textWriter = new StringWriter(CultureInfo.CurrentCulture);
            StringWriter pageWriter = new StringWriter(CultureInfo.CurrentCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(textWriter);
            HtmlTextWriter pageHtmlWriter = new HtmlTextWriter(pageWriter);


            // totalPages starts at 1 and becomes the highest section Page value. With sections on
            // pages 1 and 3 it becomes 3, and page 2 is still emitted as an empty wrapper.
            // Sections whose Page is 0 or negative match no loop value and are never rendered.
            Int32 totalPages = 1;

            // Find total number of pages
            foreach (var section in article.Sections)
            {
                if (totalPages < section.Page)
                {
                    totalPages = section.Page;
                }
            }

            for (int i = 1; i <= totalPages; i++)
            {

                // Both branches open a previewPage div and an articleModule div; they differ only
                // in that pages after the first start hidden.
                if (i == 1)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "previewPage");
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "page_" + i.ToString());
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                    //start of page module
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleModule");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                }
                else
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "previewPage");
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "page_" + i.ToString());
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Style, "visibility:hidden;display:none");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                    //start of page module
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleModule");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                }

                // Sections are rescanned for each page, so within a page they keep the order of
                // article.Sections.
                foreach (var section in article.Sections)
                {
                    if (section.Page == i)
                    {
                        // Render section header
                        htmlWriter.Write(GetRenderedSectionHeader(article.Id, section, siteId, false, pageName, pageTitle));

                        // Render the resources of the section
                        foreach (Dto.Resource resource in section.Resources)
                        {
                            switch (resource.ResourceType)
                            {
                                // Resource types that cannot be previewed get labelled placeholder
                                // divs instead of plugin output. This includes embedded code,
                                // which GetRenderedResource would otherwise render.
                                case ResourceType.LeadForm:
                                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "LeadForm");
                                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                                    htmlWriter.Write("[Lead Form Preview Not Available]");
                                    htmlWriter.RenderEndTag();
                                    break;
                                case ResourceType.ArticleTools:
                                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "ArtilcleToolsPreview");
                                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                                    htmlWriter.Write("[Article Tools Preview Not Available]");
                                    htmlWriter.RenderEndTag();
                                    break;
                                case ResourceType.HorizontalMatrix:
                                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "HorizontalMatrix");
                                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                                    htmlWriter.Write("[Horizontal Matrix Preview Not Available]");
                                    htmlWriter.RenderEndTag();
                                    break;
                                case ResourceType.MultimediaGallery:
                                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "HorizontalMatrix");
                                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                                    htmlWriter.Write("[Multimedia Gallery Preview Not Available]");
                                    htmlWriter.RenderEndTag();
                                    break;

                                case ResourceType.EmbeddedCode:
                                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                                    htmlWriter.Write("[Embedded Code Preview Not Available]");
                                    htmlWriter.RenderEndTag();
                                    break;
                                default:
                                    // Remaining resources render in preview mode, not printer
                                    // friendly, with null parameters.
                                    htmlWriter.Write(GetRenderedResource(article.Id, resource, siteId, false, true, null, pageName, pageTitle));
                                    break;
                            }
                        }

                        htmlWriter.Write(GetRenderedSectionFooter(section, false));
                    }
                }

                // The header and footer strings were written with Write, so they do not touch this
                // writer's tag stack. These two calls therefore close exactly the articleModule
                // div and then the previewPage div opened for this page.
                htmlWriter.RenderEndTag(); 
                // End of Page Module
                htmlWriter.RenderEndTag(); 
                // End page module

                
                //pagination
                if (totalPages != 1)
                {
                    // Pagination is written only when there is more than one page. Each page adds
                    // its own ul holding one li, so three pages give three lists labelled 1, 2 and
                    // 3. The attributes are added after the ul opens, so they attach to the li.
                    pageHtmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);
                    pageHtmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "pageNumber");
                    pageHtmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "pageNumber_" + i.ToString(CultureInfo.InvariantCulture));
                    pageHtmlWriter.AddAttribute(HtmlTextWriterAttribute.Onclick, "VP.ArticleDetail.LoadPage('" + i.ToString(CultureInfo.InvariantCulture) + "')");
                    pageHtmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);
                    pageHtmlWriter.Write(i.ToString(CultureInfo.InvariantCulture));
                    pageHtmlWriter.RenderEndTag();
                    pageHtmlWriter.RenderEndTag();
                }
              

            }

            // The pagination markup, gathered separately, is appended after all page divs.
            textWriter.Write(pageWriter.ToString());

            return textWriter.ToString();
        }                
        
        /// <summary>
        /// Composes the printer friendly article heading.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>return the html for printer friendly heading</returns>
        public static string ComposeArticleHeading(int articleId, int siteId)
        {
            var articleService = ServiceFactory.CreateService<ArticleService>();
            var mediaService = ServiceFactory.CreateService<MediaService>();

            var siteService = ServiceFactory.CreateService<SiteService>();
            var site = siteService.GetSite(siteId);

            var article = articleService.GetArticle(articleId);

            // The logo links to the home page URL, and its image is the site's header image
            // resolved through the media service.
            string homePageUrl = UrlProvider.GenerateHomepageUrl();
            string siteImageUrl = mediaService.GetContentImage(site, ContentType.Site, site.HeaderImage);

            StringWriter textWriter = new StringWriter(CultureInfo.CurrentCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(textWriter);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "PrinterFriendlySiteImage");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Site Image Div
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "logo");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, homePageUrl);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.A); // Home Page Link
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, siteImageUrl);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, site.Name);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, site.Name);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
            htmlWriter.RenderEndTag(); // End Tag Site Image
            htmlWriter.RenderEndTag(); // End Tag Home Page Link
            htmlWriter.RenderEndTag(); // End Tag Site Image Div 

            // This container div is intentionally left open; GetPrinterFriendlyArticleHtml closes
            // it after the last section.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "PrinterFriendlyArticle mainContent");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); 

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.H1);
            // The article title is written as is into the H1, without encoding.
            htmlWriter.Write(article.Title);
            htmlWriter.RenderEndTag();

            return textWriter.ToString();
        }

        /// <summary>
        /// This method is to render a section with toggle show/hide ability.
        /// </summary>
        /// <param name="section">The article section object</param>
        /// <returns>returns the toggle section HTML</returns>
        private static string RenderToggleSection(Dto.Section section)
        {
            StringWriter textWriter = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(textWriter);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "toggleText");

            // The id prefix is spelled as shown; any client code that looks up this element must
            // use the same spelling.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "tonggleSectionText_" +
                section.Id.ToString() );
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Onclick,
                "VP.ArticleDetail.ToggleArticleSection(this);");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            // Unlike the section title, the toggle text is HTML-encoded before it is written.
            htmlWriter.WriteEncodedText(section.ToggleText);
            htmlWriter.RenderEndTag();

            return textWriter.ToString();
        }
    }

    /// <summary>
    /// Specific class for handling article plugin rendering parameters
    /// </summary>
    public class RenderingParameters
    {
        /// <summary>
        /// Carries no data of its own. Callers pass the subclass that matches the resource type,
        /// because GetRenderedResource casts it to the related-category, related-product or
        /// metadata parameter type.
        /// </summary>
        public RenderingParameters()
        {
        }
    }

    /// <summary>
    /// A class to store a individual category configuration
    /// </summary>
    public class SelectedCategorySettings
    {
        /// <summary>
        /// Pairs a category id with the name to show for that category.
        /// </summary>
        public Int32 CategoryId { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// A collection of category configurations.
    /// </summary>
    public class SelectedCategorySettingsCollection : System.Collections.ObjectModel.Collection<SelectedCategorySettings>
    {}
}
