/*
 * Renders an article's metadata block as HTML. The block can hold a title H1 and subtitle H2,
 * which are left out in printer-friendly mode, an author details div, a published-date div and an
 * article type H4, each switched on by a flag on the metadata resource. The author details depend
 * on the article type's author display settings. RenderArticleAuthorDetails writes one div per
 * author and passes each parsed display item to DisplayAuthorInformation, which writes into the
 * same writer. Author image and degree are written inside the name block rather than as separate
 * items. Parameters, when set, decide whether author links navigate, open a new window, or are
 * disabled.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web.UI;
using MelraDex.Core.Collections;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Web.UI.Articles.Parameters;
using Author = MelraDex.Core.Data.Entities.Author;
using Article = MelraDex.Core.Data.Entities.Article;

namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    internal class MetaData : IArticlePlugin
    {
        /// <summary>
        /// Both services are shared by every method in this class.
        /// </summary>
        private ArticleService _articleService = ServiceFactory.CreateService<ArticleService>();
        private SiteService _siteService = ServiceFactory.CreateService<SiteService>();

        /// <summary>
        /// Suppresses only the title and subtitle; author, date and type are still rendered.
        /// </summary>
        public bool IsPrinterFriendly { get; set; }
        /// <summary>
        /// When null, author name anchors get onclick "return false;" and the AboutAuthor link is
        /// not written at all.
        /// </summary>
        public MetadataRenderingParameters Parameters { get; set; }

        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {
            // A direct cast, so any other resource type throws InvalidCastException.
            var md = (MetadataResource)resource;

            Article article = _articleService.GetArticle(articleId);

            // Get the article type
            ArticleType articleType = _articleService.GetArticleType(article.TypeId);
            // This settings string decides which author items appear. When it is empty, the author
            // div is still written but holds no author entries.
            string authorDisplaySettings = _articleService.GetArticleTypeParameters(articleType.Id)
                                                 .GetParameterValue(ParameterType.AuthorDisplaySettings);

            // Current culture, which matches the culture used for the published date below.
            StringWriter sw = new StringWriter(CultureInfo.CurrentCulture);
            HtmlTextWriter writer = new HtmlTextWriter(sw);

            if (md.IsShowArticleTitle && !this.IsPrinterFriendly)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.H1);
                // Write emits the title without HTML-encoding, and the subtitle below is written
                // the same way. The date and article type are written with WriteEncodedText.
                writer.Write(article.Title);
                writer.RenderEndTag();
            }

            if (md.IsShowArticleSubTitle && !this.IsPrinterFriendly)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.H2);
                writer.Write(article.SubTitle);
                writer.RenderEndTag();
            }

            if (md.IsShowAuthorDetails)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "ArticleDetailAuthorDetails");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write(this.RenderArticleAuthorDetails(articleId, authorDisplaySettings));
                writer.RenderEndTag();
            }

            if (md.IsShowDatePublished)
            {
                // A missing parameter or the value "Default" uses the culture's long date pattern
                // "D". Any other value is used as a custom format string, for example
                // "yyyy-MM-dd".
                var datePublishedFormat = _siteService.GetSiteParameter(siteId, ParameterType.ArticlePublishDateFormat);

                string datePublished;
                if (datePublishedFormat == null || datePublishedFormat.ParameterValue == "Default")
                    datePublished = article.DatePublished.ToString("D", CultureInfo.CurrentCulture);
                else
                    datePublished = article.DatePublished.ToString(datePublishedFormat.ParameterValue, CultureInfo.CurrentCulture);
                
                
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "ArticleDetailDatePublished");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.WriteEncodedText(datePublished);
                writer.RenderEndTag();
            }

            if (md.IsShowArticleType)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.H4);
                // The article type name is HTML-encoded as it is written.
                writer.WriteEncodedText(articleType.ArticleTypeName);
                writer.RenderEndTag();
            }
            return sw.ToString();
        }

        /// <summary>
        /// Helper function used to render the various details about an author
        /// </summary>
        /// <param name="articleId">Article's Id whose authors are to be rendered</param>
        /// <param name="authorDisplaySettings">Author Display settings to be used</param>
        /// <returns>HTML containing the Different information about all the authors of the specified article</returns>
        private String RenderArticleAuthorDetails(int articleId, string authorDisplaySettings)
        {
            // Authors are fetched even when the settings string is empty, but then nothing is
            // written for them.
            AuthorCollection authors = _articleService.GetAuthorsByArticle(articleId);

            StringWriter sw = new StringWriter(CultureInfo.CurrentCulture);
            HtmlTextWriter writer = new HtmlTextWriter(sw);

            if (!string.IsNullOrEmpty(authorDisplaySettings))
            {
                // Each author gets its own div with class "author", containing the items listed in
                // the settings.
                foreach (var author in authors)
                {
                    string classString = "author";
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, classString);
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);

                    //Get the display settings for an author with Id as authorId                                        
                    AuthorDataItemCollection displaySettings =
                        AuthorDisplaySettings.GetAuthorDisplaySetting(authorDisplaySettings);

                    foreach (var displaySetting in displaySettings)
                    {
                        // Looked up once per display item, always for the same author.
                        // DisplayAuthorInformation uses it for the AuthorName and AboutAuthor
                        // items, and an empty value switches to the link-free branches there.
                        string authorDetail = UrlProvider.GenerateFullNavigateUrl(_siteService.GetFixedUrl(ContentType.Author, author.Id));

                        // Items are written in settings order, nested inside the current author
                        // div.
                        this.DisplayAuthorInformation(displaySetting, author, writer, authorDetail, displaySettings);
                    }

                    writer.RenderEndTag();
                }
            }

            return sw.ToString();
        }

        /// <summary>
        ///  Called by RenderArticleAuthorDetails to render the HTML corresponding to the passed displaySetting
        /// </summary>
        /// <param name="authorDataItem">Author information to be displayed</param>        
        /// <param name="author">Author whose details are to be displayed</param>
        /// <param name="writer">The newly created HTMLTextWriter object</param>
        /// <param name="authorNavigationUrl">Detail Url of the given Author</param>
        private void DisplayAuthorInformation(AuthorDataItem authorDataItem, Author author, HtmlTextWriter writer, string authorNavigationUrl, AuthorDataItemCollection displaySettings)
        {
            // The class for the author's full-name div, whether it is written inside the link or
            // without one.
            string classString = "author-name";
            // One case per display item. Image and AuthorDegree write nothing on their own,
            // because the name case renders them.
            switch (authorDataItem)
            {
                case AuthorDataItem.AuthorName:
                // The outer div gets class "name" and rel "author". It wraps either a linked name
                // or the plain name.
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "name");
                writer.AddAttribute(HtmlTextWriterAttribute.Rel, "author");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                if (!string.IsNullOrEmpty(authorNavigationUrl))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "authorArticleLink");

                    if (this.Parameters != null)
                    {
                        // An author from the current site gets a plain link. An author from
                        // another site gets the same URL but opens in a new window.
                        if (this.Parameters.CurrentSiteId == author.SiteId)
                        {
                            // if the authors belong to the currently viewed site then a link is defined
                            writer.AddAttribute(HtmlTextWriterAttribute.Href, authorNavigationUrl);
                        }
                        else
                        {
                            // otherwise a new site is opened (default site for the given author)                            
                            writer.AddAttribute(HtmlTextWriterAttribute.Href, authorNavigationUrl);
                            writer.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
                        }
                    }
                    else
                    {
                        // if no parameters are defined then the author link is not rendered
                        writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "return false;");
                    }
                    
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, author.FullName);
                    writer.RenderBeginTag(HtmlTextWriterTag.A);

                    // The image goes inside the anchor, before the name, and only when Image is
                    // among the settings.
                    DisplayAuthorImage(author, writer, displaySettings);

                    RenderDivTag(writer, author.FullName, classString);

                    // The degree appears only here, inside the link, so an author without a
                    // navigation URL never shows a degree.
                    if (displaySettings.Contains(AuthorDataItem.AuthorDegree))
                    {
                        RenderDivTag(writer, author.Degree, "authorDegree");
                    }

                    writer.RenderEndTag();
                }
                else
                {
                    // Without a URL only the name is written, with no image or degree.
                    RenderDivTag(writer, author.FullName, classString);                    
                }

                // Closes the outer "name" div.
                writer.RenderEndTag();
                break;

            case AuthorDataItem.Position:
                RenderDivTag(writer, author.Position, "position");
                break;

            case AuthorDataItem.Department:
                RenderDivTag(writer, author.Department, "department");
                break;

            case AuthorDataItem.Organization:
                string str = "organization org";
                RenderDivTag(writer, author.Organization, str);
                break;

            case AuthorDataItem.AboutAuthor:
                // All three conditions are required: a URL, non-null Parameters, and an author on
                // the current site. Otherwise this item renders nothing.
                if (!string.IsNullOrEmpty(authorNavigationUrl) && this.Parameters != null
                    && this.Parameters.CurrentSiteId == author.SiteId)
                {
                    // if there are no parameters defined then the renderer does not provide any context and the author link is not rendered                    
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "aboutAuthor");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);

                    string authorLinkCssClass = "authorArticleLink fn";
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, authorLinkCssClass);
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, authorNavigationUrl);
                    // The display text from EnumHelper serves as both the link title and the link
                    // text.
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, EnumHelper.AuthorDisplaySettings(authorDataItem));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);

                    writer.Write(EnumHelper.AuthorDisplaySettings(authorDataItem));

                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }
                break;

            case AuthorDataItem.AuthorDescription:
                RenderDivTag(writer, author.ProfileHtml, "description");
                break;

            case AuthorDataItem.AuthorSpeakerTitle:
                RenderDivTag(writer, author.SpeakerTitle, "speakerTitle");
                break;

            case AuthorDataItem.AuthorType:
                // AuthorType.None renders nothing. Any other value is written as its enum member
                // name.
                if (author.AuthorType != AuthorType.None)
                {
                    string authorType = Enum.GetName(typeof(AuthorType), author.AuthorType);
                    RenderDivTag(writer, authorType, "authorType");
                }
                break;
                
            case AuthorDataItem.Image:
                //this is rendered in another place in DisplayAuthorImage()
                break;

            case AuthorDataItem.AuthorDegree:
                //this is rendered together with the author name
                break;
            }
        }
        
        /// <summary>
        /// Uses Write, so data such as ProfileHtml is emitted as markup without encoding. A null
        /// value leaves the div empty.
        /// </summary>
        private void RenderDivTag(HtmlTextWriter writer, string data, string className)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, className);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(data);
            writer.RenderEndTag();
        }

        /// <summary>
        /// Helper method used to display the Author Image
        /// </summary>
        /// <param name="author">Author object whose image is to be displayed</param>
        /// <param name="writer">The newly created HTMLTextWriter object</param>
        private void DisplayAuthorImage(Author author, HtmlTextWriter writer, AuthorDataItemCollection displaySettings)
        {
            // Scans every setting and writes one image per Image entry. If the author has no
            // image, or Image is not listed, nothing is written.
            foreach (AuthorDataItem item in displaySettings)
            {
                if (author.HasImage && item == AuthorDataItem.Image)
                {
                    MediaService _mediaService = ServiceFactory.CreateService<MediaService>();

                    // Uses the author's own site, not the site being rendered, to resolve the
                    // image.
                    Site site = _siteService.GetSite(author.SiteId);

                    string imageName =
                        _mediaService.GetContentImage(site, ContentType.Author, author.Id, ThumbImagesSize.AuthorMicroImage);

                    writer.AddAttribute(HtmlTextWriterAttribute.Src, imageName);
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "authorImage");
                    writer.AddAttribute(HtmlTextWriterAttribute.Alt, author.FullName);
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                }
            }
        }
    }
}
