/*
 * Extension method on HtmlTextWriter that writes one img element sized from the media service's
 * dimensions for the given thumbnail size. The caller supplies the alt text, title, source URL and
 * CSS class. All six values are queued as attributes and consumed by RenderBeginTag, and
 * RenderEndTag then finishes the element.
 */
using System.Web.UI;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Web.UI
{
    public static class HtmlImageHelper
    {
        public static void RenderImageWithDimensions(this HtmlTextWriter htmlTextWriter, string alterText, string title, string navigationUrl, string className, ThumbImagesSize thumbSize)
        {
            System.Drawing.Size thumbSizeDimensions = ServiceFactory.CreateService<MediaService>().GetImageDimensions(thumbSize);

            htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Alt, alterText);
            htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Title, title);
            htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Src, navigationUrl);
            htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Class, className);
            // Dimensions are written as plain integer text, so a 120 by 90 size gives width 120
            // and height 90.
            htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Width, thumbSizeDimensions.Width.ToString());
            htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Height, thumbSizeDimensions.Height.ToString());
            htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Img);
            htmlTextWriter.RenderEndTag();
        }
    }
}
