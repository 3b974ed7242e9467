/*
 * Builds the HTML for one image resource. It first resolves custom tags on the resource, then
 * turns the decoded image name into a path through the media service for the page's site; the path
 * stays empty if the site is not found. Two flags choose the layout: figure adds a caption
 * paragraph under the image, zoom adds a zoom class, and both share a div sized to the image
 * width. With neither flag a bare img is written, and only then are the custom CSS class and the
 * decoded alt tag used.
 */
using System.IO;
using System.Globalization;
using System.Web;
using System.Web.UI;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Services;

namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    /// <summary>
    /// Generates image.
    /// </summary>
    internal class Image : IArticlePlugin
    {
        MediaService _mediaService = ServiceFactory.CreateService<MediaService>();
        SiteService _siteService = ServiceFactory.CreateService<SiteService>();

        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {

            ImageResource image = (ImageResource)resource;

            CustomTagInterpreter tagParser = new CustomTagInterpreter(siteId, articleId, pageName, pageTitle);
            // Runs before any image property is read, so the values below are the ones left after
            // tag resolution.
            tagParser.ResolveTags(resource);

            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);

            string imgPath = string.Empty;

            Site site = _siteService.GetSite(siteId);
            if (site != null)
            {
                // ImageName is HTML-decoded before lookup, while the alt text and caption below
                // use it undecoded.
                imgPath = _mediaService.GetContentImage(
                    site,
                    ContentType.Article,
                    HttpUtility.HtmlDecode(image.ImageName));
            }

            const string figureClass = "imageCaption";
            const string zoomClass = "zoomImage";

            // Both flags give a div with both classes, e.g. "imageCaption zoomImage", styled
            // "width:300px" for a width of "300".
            if (image.ImageFigure && image.ImageZoom)
            {
                string figureZoomClass = string.Concat(figureClass, " ", zoomClass);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, figureZoomClass);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Style, "width:" + image.Width + "px");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imgPath);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, image.ImageName);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Width, image.Width);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Height, image.Height);
                htmlWriter.AddAttribute("itemprop", "image");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "caption");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.P);
                // The caption is the image name written as raw HTML.
                htmlWriter.Write(image.ImageName);
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }
            else if (image.ImageFigure)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, figureClass);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Style, "width:" + image.Width + "px");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imgPath);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, image.ImageName);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Width, image.Width);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Height, image.Height);
                htmlWriter.AddAttribute("itemprop", "image");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "caption");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.P);
                htmlWriter.Write(image.ImageName);
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }
            else if (image.ImageZoom)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, zoomClass);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Style, "width:" + image.Width + "px");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imgPath);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, image.ImageName);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Width, image.Width);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Height, image.Height);
                htmlWriter.AddAttribute("itemprop", "image");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }
            else
            {
                if (!string.IsNullOrEmpty(image.ImageCustomCss))
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, image.ImageCustomCss);
                }
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imgPath);
                // The alt tag is HTML-decoded here, unlike the ImageName alt in the other three
                // layouts.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, HttpUtility.HtmlDecode(image.ImageAltTag));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Width, image.Width);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Height, image.Height);
                htmlWriter.AddAttribute("itemprop", "image");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();
            }

            return sw.ToString();
        }
    }
}
