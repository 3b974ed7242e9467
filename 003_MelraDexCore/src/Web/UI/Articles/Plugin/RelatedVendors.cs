/*
 * Builds an HTML list of the vendors linked to an article on a site. GenerateHTML finds the
 * content links from vendor content to the article and loads each vendor. It keeps the enabled
 * vendors and writes one ul with an li per kept vendor, adding the "alternate" class to every
 * second item. Each item has a text link to the vendor's fixed-URL page. When the resource asks
 * for logos and the vendor has an image, GenerateHtmlForVendorImage adds a linked logo at the
 * fixed size set by the two constants. The result is an empty string when no links exist or no
 * linked vendor is enabled.
 */
namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    using System.Globalization;
    using System.IO;
    using System.Web;
    using System.Web.UI;

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Services;
    using MelraDex.Core.Web.Dto.Articles;

    /// <summary>
    /// Plugin for display related vendors
    /// </summary>
    public class RelatedVendors : IArticlePlugin
    {
        #region Contansts
        /// <summary>
        /// Height of the vendor logo
        /// </summary>
        private const string DefaultImageHeight = "100";

        /// <summary>
        /// Width of the vendor logo
        /// </summary>
        private const string DefaultImageWidth = "134";
        #endregion

        /// <summary>
        /// Generates the HTML.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="resource">The resource.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageName">Name of the page.</param>
        /// <param name="pageTitle">The page title.</param>
        /// <returns>Module HTML.</returns>
        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            ContentService contentService = ServiceFactory.CreateService<ContentService>();
            VendorCollection relatedVendors = new VendorCollection();
            // The explicit cast needs a RelatedVendorResource; any other Resource type throws
            // InvalidCastException here.
            RelatedVendorResource relatedVendorResrouce = (RelatedVendorResource)resource;
            // All markup goes through htmlWriter into this StringWriter, and its text is returned
            // before the using block disposes it.
            using (StringWriter writer = new StringWriter(CultureInfo.CurrentCulture))
            {
                System.Web.UI.HtmlTextWriter htmlWriter = new System.Web.UI.HtmlTextWriter(writer);
                // The article id is formatted with the invariant culture, so 1234 becomes "1234"
                // whatever the current culture is.
                ContentToContentCollection contentToContents = contentService.GetContentToContentCollection(ContentType.Vendor, ContentType.Article, articleId.ToString(CultureInfo.InvariantCulture), siteId);

                // With no links, nothing is written and the method returns an empty string.
                if (contentToContents.Count > 0)
                {
                    foreach (ContentToContent contentToContent in contentToContents)
                    {
                        // AssociatedContentId is passed as the vendor id when loading the vendor.
                        Vendor vendor = productService.GetVendor(contentToContent.AssociatedContentId);

                        //// Only add vendors that are enabled to be displayed
                        if (vendor.Enabled)
                        {
                            relatedVendors.Add(vendor);
                        }
                    }

                    // The ul is written only if at least one vendor is enabled, so an empty list
                    // is never emitted.
                    if (relatedVendors.Count > 0)
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "relatedVendors itemList");
                        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);

                        // Toggles on each item, so three vendors get no class, "alternate", then
                        // no class again.
                        bool useAlternate = false;

                        foreach (Vendor vendor in relatedVendors)
                        {
                            if (useAlternate)
                            {
                                // The class is queued and attached to the li opened below; the URL
                                // lookup in between writes nothing, so the class lands on the
                                // right tag.
                                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "alternate");

                                useAlternate = false;
                            }
                            else
                            {
                                useAlternate = true;
                            }

                            // The URL is looked up once and shared by the logo link and the text
                            // link.
                            var url = GetVendorNavigationUrl(vendor);

                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);

                            // Vendor logo
                            if (relatedVendorResrouce.DisplayVendorLogo)
                            {
                                // The logo helper opens and closes its own anchor, so an item with
                                // a logo holds two separate links to the same URL.
                                GenerateHtmlForVendorImage(htmlWriter, vendor, url);
                            }

                            // Link
                            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, url);
                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                            // WriteEncodedText outputs the vendor name HTML encoded.
                            htmlWriter.WriteEncodedText(vendor.Name);
                            // Closes the a, then the li, then the ul, in reverse order of opening.
                            htmlWriter.RenderEndTag();

                            htmlWriter.RenderEndTag();
                        }

                        htmlWriter.RenderEndTag();
                    }
                }

                return writer.ToString();
            }
        }

        /// <summary>
        /// Gets the vendor navigation URL.
        /// </summary>
        /// <param name="vendor">The vendor.</param>
        /// <returns></returns>
        private static string GetVendorNavigationUrl(Vendor vendor)
        {
            // Looks up the vendor's fixed URL by content type and vendor id, then passes it to
            // UrlProvider to build the full navigation URL.
            return UrlProvider.GenerateFullNavigateUrl(ServiceFactory.CreateService<FixedUrlService>().GetFixedUrl(ContentType.Vendor, vendor.Id));
        }

        /// <summary>
        /// Generates HTML for vendor image that allow to display the HTML out of the Xslt transformation.
        /// </summary>
        /// <param name="htmlWriter">The HTML writer.</param>
        /// <param name="vendor">The vendor.</param>
        /// <param name="vendorNavigationUrl">The vendor Url.</param>
        private static void GenerateHtmlForVendorImage(System.Web.UI.HtmlTextWriter htmlWriter, Vendor vendor, string vendorNavigationUrl)
        {
            MediaService mediaService = ServiceFactory.CreateService<MediaService>();
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            string imageName = string.Empty;

            // Vendors without an image produce no markup, and the item shows only the text link.
            if (vendor.HasImage)
            {
                imageName = mediaService.GetContentImageFileName(vendor.Id);

                // The image path is built from the vendor's own site, not from the siteId passed
                // to GenerateHTML.
                Site site = siteService.GetSite(vendor.SiteId);
                string imagePath = mediaService.GetContentImage(site, ContentType.Vendor, imageName);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, vendorNavigationUrl);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imagePath);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, vendor.Name);
                // Width 134 and height 100 are written as attribute strings, with no scaling of
                // the actual image.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Width, DefaultImageWidth);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Height, DefaultImageHeight);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                // Closes the img, then the anchor that wraps it.
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }
        }
    }
}
