/*
 * Builds the markup for a Flash movie from a Flash resource, unless printer-friendly mode is on,
 * in which case it returns an empty string. The movie URL comes from the media service for the
 * page's site and stays empty when the site cannot be found. The output is an object element
 * holding movie, FlashVars and wmode params plus a nested embed element that repeats the same
 * source, variables, size and transparent mode.
 */
using System;
using System.IO;
using System.Globalization;
using System.Web.UI;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Services;

namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    /// <summary>
    /// Generates Flash.
    /// </summary>
    internal class Flash : IArticlePlugin
    {
        MediaService _mediaService = ServiceFactory.CreateService<MediaService>();
        SiteService _siteService = ServiceFactory.CreateService<SiteService>();

        public bool IsPrinterFriendly { get; set; }

        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {
            // Printer-friendly output skips the movie entirely, so no services are called in that
            // case.
            if (!IsPrinterFriendly)
            {
                FlashResource flashResource = (FlashResource)resource;

                string url = string.Empty;

                Site site = _siteService.GetSite(siteId);
                if (site != null)
                {
                    url = _mediaService.GetContentImage(
                        site,
                        ContentType.Article,
                        flashResource.Url);
                }

                StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
                HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);

                // Width and height are queued here so they attach to the object tag opened next.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Width, flashResource.Width);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Height, flashResource.Height);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Object);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "movie");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, url);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
                htmlWriter.RenderEndTag();

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "FlashVars");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, flashResource.FlashVars);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
                htmlWriter.RenderEndTag();

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "wmode");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "transparent");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
                htmlWriter.RenderEndTag();

                // The embed repeats every setting from the params above, so both carry identical
                // values.
                htmlWriter.AddAttribute("FlashVars", flashResource.FlashVars);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, url);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Width, flashResource.Width);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Height, flashResource.Height);
                htmlWriter.AddAttribute("wmode", "transparent");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Embed);
                htmlWriter.RenderEndTag();

                // Closes the object tag, which contains the three params and the embed.
                htmlWriter.RenderEndTag();

                return sw.ToString();
            }

            return string.Empty;
        }
    }
}
