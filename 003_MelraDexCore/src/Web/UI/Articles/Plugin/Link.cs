/*
 * Turns a link resource into a single HTML anchor string. For an internal link, the href comes
 * from the fixed URL record, with the stored Url adding only its query string, and the title comes
 * from the linked article, category, product, page or vendor. An external link uses the stored Url
 * as it is. In preview the href stays "#". In preview or printer-friendly mode, clicks are
 * cancelled with an onclick handler. The anchor holds either an image resolved through the media
 * service for the site, or the encoded link text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Web.Dto.Articles;
using Article = MelraDex.Core.Data.Entities.Article;

namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    internal class Link : IArticlePlugin
    {
        /// <summary>
        /// Both services are created once per plugin instance. The media service is used only when
        /// the link has an image.
        /// </summary>
        private SiteService _siteService = ServiceFactory.CreateService<SiteService>();
        private MediaService _mediaService = ServiceFactory.CreateService<MediaService>();

        /// <summary>
        /// When set, the href stays "#" for both internal and external links, and the anchor gets
        /// onclick "return false".
        /// </summary>
        public bool IsPreview { get; set; }

        /// <summary>
        /// Only cancels the click; unlike preview, the real href is still written.
        /// </summary>
        public bool IsPrinterFirendly { get; set; }

        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {
            // A direct cast, so a resource of any other type throws InvalidCastException here.
            var link = (LinkResource)resource;

            CustomTagInterpreter ci = new CustomTagInterpreter(siteId, articleId, pageName, pageTitle);
            // Runs before any of the link's fields are read below.
            ci.ResolveTags(resource);

            // Stays "#" in preview, and also for an internal link whose fixed URL cannot be found.
            string url = "#";
            string title = String.Empty;
            string text = String.Empty;

            if (link.IsInternalLink)
            {
                // When this returns null, url stays "#" and the title can only come from
                // link.Title.
                FixedUrl fixedUrl = _siteService.GetFixedUrl(link.UrlId);
                if (!IsPreview && fixedUrl != null)
                {
                    // Only the text after the last '?' is kept as parameters. For example,
                    // "page?a=1" gives "a=1", and "x?a=1?b=2" gives "b=2".
                    string[] urlArray = link.Url.Split('?');

                    string parameters = string.Empty;

                    //get url parameters if any
                    if (urlArray.Length > 1)
                    {
                        parameters = urlArray[urlArray.Length - 1];
                    }

                    // The path always comes from the fixed URL record; the stored Url contributes
                    // only the parameters appended next.
                    url = UrlProvider.GenerateFullNavigateUrl(fixedUrl);

                    //if there are additional parameters specified append them
                    if (!String.IsNullOrEmpty(parameters))
                    {
                        url = url + "?" + parameters;
                    }

                    // Shared by the Product and Vendor cases below.
                    ProductService _productService = ServiceFactory.CreateService<ProductService>();

                    //get content name
                    switch (fixedUrl.ContentType)
                    {
                        case ContentType.Article:
                            Article article = ServiceFactory.CreateService<ArticleService>().GetArticle(fixedUrl.ContentId);
                            if (article != null)
                                title = article.Title;
                            break;
                        case ContentType.Category:
                            title = ServiceFactory.CreateService<CategoryService>().GetById(fixedUrl.ContentId).Name;
                            break;
                        case ContentType.Product:
                            Product product = _productService.GetProduct(fixedUrl.ContentId);
                            if (product != null)
                                title = product.Name;
                            break;
                        case ContentType.Page:
                            title = ServiceFactory.CreateService<PageService>().GetSitePage(fixedUrl.ContentId).Name;
                            break;
                        case ContentType.Vendor:
                            title = _productService.GetVendor(fixedUrl.ContentId).Name;
                            break;
                    }
                }
            }
            else
            {
                if (!IsPreview)
                    url = link.Url;
            }
            // The linked content's own name takes priority. link.Title is used only when no name
            // was found.
            if (String.IsNullOrEmpty(title) && !String.IsNullOrEmpty(link.Title))
                title = HttpUtility.HtmlDecode(link.Title);

            string target;
            // "_blank" opens a new window and "_self" keeps the current one.
            if (link.IsOpenInNewWindow)
                target = "_blank";
            else
                target = "_self";

            // With no link text, the decoded url is displayed instead, which is "#" in preview.
            if (!String.IsNullOrEmpty(link.Text))
                text = HttpUtility.HtmlDecode(link.Text);
            else
                text = HttpUtility.HtmlDecode(url);

            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter writer = new HtmlTextWriter(sw);

            // Attributes accumulate on the writer and are all attached to the next tag opened, the
            // anchor below.
            if (IsPreview || IsPrinterFirendly)
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "return false");

            writer.AddAttribute(HtmlTextWriterAttribute.Href, url);
            writer.AddAttribute(HtmlTextWriterAttribute.Title, title);
            writer.AddAttribute(HtmlTextWriterAttribute.Target, target);

            // Adds rel="nofollow" when the link is flagged as no-follow.
            if (link != null && link.IsNoFollowLink)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Rel, "nofollow");
            }

            if (!String.IsNullOrEmpty(link.CustomCss))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, link.CustomCss);

            writer.RenderBeginTag(HtmlTextWriterTag.A);

            //If LinkImage is specified then use image else use text
            if (!String.IsNullOrEmpty(link.LinkImage))
            {
                // Stays empty when the site lookup returns null, which produces an img with an
                // empty src.
                string imgUrl = String.Empty;

                Site site = _siteService.GetSite(siteId);
                if (site != null)
                {
                    imgUrl = _mediaService.GetContentImage(site,ContentType.Article, HttpUtility.HtmlDecode(link.LinkImage));
                }

                writer.AddAttribute(HtmlTextWriterAttribute.Src, imgUrl);
                writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
                // Alt uses the same text that would otherwise be shown as the link content.
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, text); //alt=text
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }
            else
            {
                // Text was decoded above and is encoded again here as it is written inside the
                // anchor.
                writer.WriteEncodedText(text);
            }
            // Closes the anchor opened above, after either the image or the text.
            writer.RenderEndTag();

            return sw.ToString();
        }
    }
}
