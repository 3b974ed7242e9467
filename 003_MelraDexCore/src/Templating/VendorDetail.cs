/*
 * Turns one vendor into HTML fragments for templates, in the same way as ProductDetail. The
 * constructor loads VendorInformation through ProductService. Render and RenderSummary write a
 * table with an optional logo and the encoded name, and RenderList writes a single named link.
 * Private helpers write table rows for the first address, the business phones and the websites
 * into a writer they are given. Image and navigation URLs are looked up lazily and stored once
 * non-empty.
 */
using System;
using System.Web.UI;
using System.IO;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Services;
using MelraDex.Core.Web.UI; // for HtmlHelper.TruncateHtml on RenderSummary()
using MelraDex.Core.Web;   // for UrlProvider

namespace MelraDex.Core.Templating
{
	public class VendorDetail : IBaseScriptingContent
	{
        #region Local Variables
        /// <summary>
        /// Render and RenderSummary write nothing when this is null.
        /// </summary>
        private VendorInformation _vendorInformation;
        /// <summary>
        /// Exposed to templates through TruncationLength; the render methods here do not apply it
        /// to their output.
        /// </summary>
        private int _truncateLength;
        private string _imageUrl;
        private string _navigationUrl;
        #endregion

		#region Public Properties
        public VendorInformation VendorInformation
		{
            get { return _vendorInformation; }
        }
        /// <summary>
        /// A shortcut to VendorInformation.Vendor; it dereferences VendorInformation, so the
        /// information must be loaded.
        /// </summary>
        public Vendor Vendor
        {
            get { return VendorInformation.Vendor; }
        }
		#endregion

		#region Constructor
		/// <summary>
		/// Unlike ProductDetail, the truncation length is stored as given, so 0 stays 0.
		/// </summary>
		public VendorDetail(int vendorId, int truncationLength)
		{
            // load vendor information
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            _vendorInformation = productService.GetVendorInformationByVendorId(vendorId);

			_truncateLength = truncationLength;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// This HTML rendering of specific vendor is supposed to be comprehensive and 
		/// displayed in isolation.
		/// </summary>
        /// <returns></returns>
		public string Render()
        {
            StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            // Markup is buffered in this StringWriter; with no vendor information the method
            // returns an empty string.
            HtmlTextWriter vendorHtmlContentWriter = new HtmlTextWriter(stringWriter);

            if (_vendorInformation != null)
            {
                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Table);
                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Tr);

                // ImageUrl reads Vendor.HasImage, so this check also needs
                // VendorInformation.Vendor to be set.
                if (!String.IsNullOrEmpty(ImageUrl))
                {
                    // The cell is opened before the attributes are added because AddAttribute
                    // attaches to the next RenderBeginTag, which here is the img element; the cell
                    // itself gets no attributes.
                    vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    vendorHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Src, ImageUrl);
                    vendorHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Alt, VendorInformation.Vendor.Name);
                    vendorHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Title, VendorInformation.Vendor.Name);
                    vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                    vendorHtmlContentWriter.RenderEndTag();
                    vendorHtmlContentWriter.RenderEndTag();
                }

                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.H3);
                vendorHtmlContentWriter.WriteEncodedText(_vendorInformation.Vendor.Name);
                vendorHtmlContentWriter.RenderEndTag();
                
                // Closes the name cell, the row and the table, in that order.
                vendorHtmlContentWriter.RenderEndTag();
                vendorHtmlContentWriter.RenderEndTag();
                vendorHtmlContentWriter.RenderEndTag();
            }

            string htmlData = stringWriter.ToString();

            stringWriter.Dispose();
            vendorHtmlContentWriter.Dispose();

            return htmlData;
        }

        /// <summary>
        /// Writes the same table as Render: the logo cell if there is one, then the encoded name.
        /// </summary>
        public string RenderSummary()
        {
            StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter vendorHtmlContentWriter = new HtmlTextWriter(stringWriter);

            if (_vendorInformation != null)
            {
                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Table);
                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Tr);

                if (!String.IsNullOrEmpty(ImageUrl))
                {
                    vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    vendorHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Src, ImageUrl);
                    vendorHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Alt, VendorInformation.Vendor.Name);
                    vendorHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Title, VendorInformation.Vendor.Name);
                    vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                    vendorHtmlContentWriter.RenderEndTag();
                    vendorHtmlContentWriter.RenderEndTag();
                }

                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.H3);
                vendorHtmlContentWriter.WriteEncodedText(_vendorInformation.Vendor.Name);
                vendorHtmlContentWriter.RenderEndTag();
                vendorHtmlContentWriter.RenderEndTag();
                vendorHtmlContentWriter.RenderEndTag();
                vendorHtmlContentWriter.RenderEndTag();
            }

            string htmlData = stringWriter.ToString();

            stringWriter.Dispose();
            vendorHtmlContentWriter.Dispose();

            return htmlData;
        }

        /// <summary>
        /// Writes rows for the first address only: each non-empty address line, a combined city,
        /// state and postcode line, and a country row looked up through LocationService. For
        /// example, City "Springfield", State "IL" and PostalCode "62701" give the line
        /// "Springfield, IL 62701".
        /// </summary>
        private void RenderVendorContactDetails(HtmlTextWriter vendorHtmlContentWriter)
        {
            // An address list that is null or empty writes no rows.
            if (_vendorInformation.ContactInformation.Addresses != null && _vendorInformation.ContactInformation.Addresses.Count > 0)
            {
                AddressInformation address = _vendorInformation.ContactInformation.Addresses[0];

                if (!string.IsNullOrEmpty(address.Address.Address1))
                {
                    vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
                    vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    vendorHtmlContentWriter.WriteEncodedText(address.Address.Address1);
                    vendorHtmlContentWriter.RenderEndTag();
                    vendorHtmlContentWriter.RenderEndTag();
                }

                if (!string.IsNullOrEmpty(address.Address.Address2))
                {
                    vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
                    vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    vendorHtmlContentWriter.WriteEncodedText(address.Address.Address2);
                    vendorHtmlContentWriter.RenderEndTag();
                    vendorHtmlContentWriter.RenderEndTag();
                }

                // The combined line is written when any of city, state or postcode is non-empty;
                // the comma appears only when both city and state are present.
                if (!string.IsNullOrEmpty(address.Address.City)
                || !string.IsNullOrEmpty(address.Address.State)
                || !string.IsNullOrEmpty(address.Address.PostalCode))
                {
                    vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
                    vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    vendorHtmlContentWriter.WriteEncodedText(address.Address.City);
                    if (!string.IsNullOrEmpty(address.Address.City)
                        && !string.IsNullOrEmpty(address.Address.State))
                    {
                        vendorHtmlContentWriter.Write(", ");
                        vendorHtmlContentWriter.WriteEncodedText(address.Address.State);
                    }
                    if (!string.IsNullOrEmpty(address.Address.City)
                        || !string.IsNullOrEmpty(address.Address.State))
                    {
                        vendorHtmlContentWriter.Write(" ");
                        vendorHtmlContentWriter.WriteEncodedText(address.Address.PostalCode);
                    }
                    vendorHtmlContentWriter.RenderEndTag();
                    vendorHtmlContentWriter.RenderEndTag();


                    // The country row sits inside this block, so an address with no city, state or
                    // postcode gets no country row either. A country for which GetCountry returns
                    // null is skipped.
                    Country country = ServiceFactory.CreateService<LocationService>().GetCountry(address.Address.Country);
                    if (country != null)
                    {
                        vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
                        vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                        vendorHtmlContentWriter.WriteEncodedText(country.Name);
                        vendorHtmlContentWriter.RenderEndTag();
                        vendorHtmlContentWriter.RenderEndTag();
                    }
                }
            }
        }

        /// <summary>
        /// Writes one row whose single cell lists the vendor's business phone numbers, each encoded
        /// and followed by a br. Entries with no Phone or with another contact type are skipped.
        /// </summary>
        private void RenderVendorPhoneDetails(HtmlTextWriter vendorHtmlContentWriter)
        {
            if (_vendorInformation.ContactInformation.Phones != null)
            {
                // The row is opened whenever the list is non-null, so an empty list, or one with
                // no business phones, gives an empty cell.
                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);

                foreach (PhoneInformation phoneInformation in _vendorInformation.ContactInformation.Phones)
                {
                        if (phoneInformation.Phone != null
                            && phoneInformation.Phone.ContactType == ContactType.BusinessPhone)
                        {
                            vendorHtmlContentWriter.WriteEncodedText(phoneInformation.Phone.Number);
                            vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Br);
                            vendorHtmlContentWriter.RenderEndTag();
                        }
                    }
                vendorHtmlContentWriter.RenderEndTag();
                vendorHtmlContentWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Writes one row listing a link for each website, each preceded by "Website: " and
        /// followed by a br. The URL record is fetched by UrlId through UrlService.
        /// </summary>
        private void RenderWebsiteDetail(HtmlTextWriter vendorHtmlContentWriter)
        {
            if (_vendorInformation.ContactInformation.Websites != null)
            {
                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
                vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);

                foreach (WebsiteInformation websiteInformation in _vendorInformation.ContactInformation.Websites)
                {
                    // Websites with no UrlId, or whose UrlId resolves to no URL record, are
                    // skipped, but the row and cell are still written.
                    if (websiteInformation.Website != null
                        && websiteInformation.Website.UrlId != null)
                    {
                        MelraDex.Core.Data.Entities.Url url = ServiceFactory.CreateService<UrlService>().GetUrlByUrlId(websiteInformation.Website.UrlId.Value);
                        if (url != null)
                        {
                            vendorHtmlContentWriter.Write("Website: ");
                            // The href is the stored URL text, the visible text is the encoded URL
                            // name, and the vendor name becomes the title.
                            vendorHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Href, url.UrlText);
                            vendorHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Title, _vendorInformation.Vendor.Name);
                            vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.A);
                            vendorHtmlContentWriter.WriteEncodedText(url.UrlName);
                            vendorHtmlContentWriter.RenderEndTag();
                            vendorHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Br);
                            vendorHtmlContentWriter.RenderEndTag();
                        }
                    }
                }
                vendorHtmlContentWriter.RenderEndTag();
                vendorHtmlContentWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Returns an empty string when VendorInformation or its Vendor is null; otherwise it
        /// writes a single anchor to NavigationUrl with the encoded vendor name.
        /// </summary>
        public string RenderList()
        {
            // This HTML rendering of specific vendor is supposed to be designed
            // to be minimal and is not expected to be customized.
            StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter vendorHtmlContentWriter = new HtmlTextWriter(stringWriter);
            if (VendorInformation != null && VendorInformation.Vendor != null)
            {
                vendorHtmlContentWriter.AddAttribute(
                    HtmlTextWriterAttribute.Title, VendorInformation.Vendor.Name);
                vendorHtmlContentWriter.AddAttribute(
                    HtmlTextWriterAttribute.Href, NavigationUrl);
                vendorHtmlContentWriter.RenderBeginTag(
                    HtmlTextWriterTag.A);
                vendorHtmlContentWriter.WriteEncodedText(VendorInformation.Vendor.Name);
                vendorHtmlContentWriter.RenderEndTag(); //hrefTag
            }

            string vendorHtmlData = stringWriter.ToString();

            stringWriter.Dispose();
            vendorHtmlContentWriter.Dispose();

            return vendorHtmlData;
        }

		#endregion

		#region Public Memebers Accessors
        /// <summary>
        /// The logo URL at the default size, fetched from MediaService for the vendor's site. The
        /// lookup repeats on each access while the stored value is empty, and a vendor without an
        /// image gives null.
        /// </summary>
        public string ImageUrl
		{
            get
            {
                if (string.IsNullOrEmpty(_imageUrl) && VendorInformation.Vendor.HasImage)
				{
                    SiteService siteService = ServiceFactory.CreateService<SiteService>();
                    MediaService mediaService = ServiceFactory.CreateService<MediaService>();

                    Site site = siteService.GetSite(Vendor.SiteId);
                    _imageUrl = mediaService.GetContentImage(site, 
                        ContentType.Vendor, Vendor.Id);
                }
                
                return _imageUrl;
            }
        }

        /// <summary>
        /// The full vendor URL, built by UrlProvider from the vendor Id and stored for later calls.
        /// </summary>
        public string NavigationUrl
        {
            get
            {
                if (string.IsNullOrEmpty(_navigationUrl))
                {
                    _navigationUrl = UrlProvider.GenerateFullNavigateUrl(
                        ContentType.Vendor, VendorInformation.Vendor.Id, null);
                }
                return _navigationUrl;
            }
        }

		/// <summary>
		/// Returns the length stored by the constructor, including 0.
		/// </summary>
		public int TruncationLength
		{
			get { return _truncateLength; }
		}

		/// <summary>
		/// Cuts any HTML through HtmlHelper.TruncateHtml with an empty suffix; the stored
		/// truncation length is not used.
		/// </summary>
		public string Truncate(string html, int truncationLength)
        {
            return HtmlHelper.TruncateHtml(html, truncationLength, "");
        }

		/// <summary>
		/// Returns a subset of the given string intelligently, excluding HTML markup
		/// </summary>
		/// <param name="original"></param>
		/// <returns></returns>
		public string Substring(string original, int truncationLength)
		{
			// Delegates to StringHelper with the length the caller passes.
			return MelraDex.Core.Helpers.StringHelper.SubstringAfterRemovingHtmlTags(original, truncationLength);
		}
		#endregion
	}
}
