/*
 * Turns one product into HTML fragments for templates. The constructor loads the product, its
 * specifications and its manufacturer through ProductService, and the Render methods then write
 * table or link markup with an HtmlTextWriter over a StringWriter. Render writes the full
 * description, RenderSummary shortens long descriptions to the truncation length, and RenderList
 * writes only a named link. Image and navigation URLs are looked up lazily and kept in fields once
 * found, and Manufacture wraps the vendor in a VendorDetail for nested rendering.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.IO;
using System.Globalization;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using MelraDex.Core.Web.UI; // for HtmlHelper.TruncateHtml on RenderSummary()
using MelraDex.Core.Web;   // for UrlProvider

namespace MelraDex.Core.Templating
{
	public class ProductDetail : IBaseScriptingContent
	{
        #region Local Variables
        private Product _product;
        /// <summary>
        /// The field initializer runs before the constructor body, so the constructor can already
        /// use this service to load data.
        /// </summary>
        private ProductService _productService = ServiceFactory.CreateService<ProductService>();        
        private int _truncateLength;
        private string _imageUrl;
        private string _navigationUrl;
        private SpecificationInformationCollection _specifications;
        /// <summary>
        /// The manufacturer loaded at construction; Manufacture uses its Id to build a
        /// VendorDetail.
        /// </summary>
        private Vendor _vendor;
        #endregion

		#region Public Properties
		public Product Product
		{
            get { return _product; }
        }
		#endregion

		#region Constructor
        /// <summary>
        /// All data loading happens here, so every later render uses the data as it stood when this
        /// object was built.
        /// </summary>
        public ProductDetail(int productId, int truncateLength)
		{
            // load specified product
            _product = _productService.GetProduct(productId);

            // load product specifications
            _specifications = _productService.GetSpecificationInformation(ContentType.Product, productId);

            // load product manufacturer (vendor)
            _vendor = _productService.GetManufacturer(productId);

            // Zero means no length was given and becomes 100; any other value, negative ones
            // included, is stored unchanged.
            if (truncateLength == 0)
            {
                truncateLength = 100;
            }
            _truncateLength = truncateLength;
		}
		#endregion

		#region Public Methods
        public string Render()
        {
            // Markup is buffered here through the HtmlTextWriter; if Product is null nothing is
            // written and an empty string is returned.
            StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter productHtmlContentWriter = new HtmlTextWriter(stringWriter);

            if (Product != null)
            {
                // Writes a table with one row, an optional image cell and a text cell. Each
                // RenderBeginTag is paired with a RenderEndTag, so the closing tags come out in
                // reverse order.
                productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Table);
                productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Tr);

                if (!String.IsNullOrEmpty(ImageUrl))
                {
                    // AddAttribute attaches to the next RenderBeginTag, so attributes must be
                    // added just before the tag they belong to: first the image cell, then the img
                    // element.
                    productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
                    productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Src, ImageUrl);
                    productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Title, Product.Name);
                    productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                    productHtmlContentWriter.RenderEndTag();
                    productHtmlContentWriter.RenderEndTag();
                }

                productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
                productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.H3);
                // The name is HTML-encoded, while the description below is written as-is so its
                // markup is kept.
                productHtmlContentWriter.WriteEncodedText(Product.Name);
                productHtmlContentWriter.RenderEndTag();               

                // Read once into a local because the Description property scans the specification
                // list on every access.
                string description = Description;
                if (!string.IsNullOrEmpty(description))
                {
                    productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.P);
                    productHtmlContentWriter.Write(description);
                    productHtmlContentWriter.RenderEndTag();
                }

                if (!String.IsNullOrEmpty(NavigationUrl))
                {
                    productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Href, NavigationUrl);
                    productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Title, Product.Name);
                    productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.A);
                    productHtmlContentWriter.Write("view");
                    productHtmlContentWriter.RenderEndTag();
                }

                // Closes the text cell; the next two end tags close the row and then the table.
                productHtmlContentWriter.RenderEndTag();

                productHtmlContentWriter.RenderEndTag();
                productHtmlContentWriter.RenderEndTag();
            }

            string productHtmlData = stringWriter.ToString();

            stringWriter.Dispose();
            productHtmlContentWriter.Dispose();

            return productHtmlData;
        }

        /// <summary>
        /// Uses the same layout as Render, except that a description longer than the truncation
        /// length is shortened.
        /// </summary>
        public string RenderSummary()
        {
            StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter productHtmlContentWriter = new HtmlTextWriter(stringWriter);

            if (Product != null)
            {
                productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Table);
                productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Tr);

                if (!String.IsNullOrEmpty(ImageUrl))
                {
                    productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
                    productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Src, ImageUrl);
                    productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Title, Product.Name);
                    productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                    productHtmlContentWriter.RenderEndTag();
                    productHtmlContentWriter.RenderEndTag();
                }

                productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
                productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.H3);
                productHtmlContentWriter.WriteEncodedText(Product.Name);
                productHtmlContentWriter.RenderEndTag();               

                string description = Description;
                if (!string.IsNullOrEmpty(description))
                {
                    productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.P);
                    // Length counts markup characters too. With the default of 100, a
                    // 250-character description is passed to HtmlHelper.TruncateHtml with a limit
                    // of 100 and followed by "...". A description of 100 characters or fewer is
                    // written whole.
                    if (description.Length > _truncateLength)
                    {
                        productHtmlContentWriter.Write(HtmlHelper.TruncateHtml(description, _truncateLength, ""));
                        productHtmlContentWriter.Write("...");
                    }
                    else
                    {
                        productHtmlContentWriter.Write(description);
                    }

                    productHtmlContentWriter.RenderEndTag();
                }

                if (!String.IsNullOrEmpty(NavigationUrl))
                {
                    productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Href, NavigationUrl);
                    productHtmlContentWriter.AddAttribute(HtmlTextWriterAttribute.Title, Product.Name);
                    productHtmlContentWriter.RenderBeginTag(HtmlTextWriterTag.A);
                    productHtmlContentWriter.Write("view");
                    productHtmlContentWriter.RenderEndTag();
                }

                productHtmlContentWriter.RenderEndTag();

                productHtmlContentWriter.RenderEndTag();
                productHtmlContentWriter.RenderEndTag();
            }

            string productHtmlData = stringWriter.ToString();

            stringWriter.Dispose();
            productHtmlContentWriter.Dispose();

            return productHtmlData;
        }

        /// <summary>
        /// Emits only an anchor whose text is the encoded product name and whose href is
        /// NavigationUrl.
        /// </summary>
        public string RenderList()
        {
            // This HTML rendering of the product is supposed to be designed
            // to be minimal and is not expected to be customized.
            StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter productHtmlContentWriter = new HtmlTextWriter(stringWriter);
            
            if (Product != null)
            {
                productHtmlContentWriter.AddAttribute(
                    HtmlTextWriterAttribute.Title, Product.Name);
                productHtmlContentWriter.AddAttribute(
                    HtmlTextWriterAttribute.Href, NavigationUrl);
                productHtmlContentWriter.RenderBeginTag(
                    HtmlTextWriterTag.A);
                productHtmlContentWriter.WriteEncodedText(Product.Name);
                productHtmlContentWriter.RenderEndTag(); //hrefTag
            }

            string productHtmlData = stringWriter.ToString();

            stringWriter.Dispose();
            productHtmlContentWriter.Dispose();

            return productHtmlData;
        }
		#endregion

		#region Public Memebers Accessors
        /// <summary>
        /// The image URL at the default size, fetched from MediaService for the product's site.
        /// </summary>
        public string ImageUrl
		{
            get
            {
                // Reads Product.HasImage, so it expects a loaded product. The lookup repeats on
                // each access while the stored value is empty, and a product without an image
                // gives null.
                if (string.IsNullOrEmpty(_imageUrl) && Product.HasImage)
				{
                    SiteService siteService = ServiceFactory.CreateService<SiteService>();
                    MediaService mediaService = ServiceFactory.CreateService<MediaService>();

                    Site site = siteService.GetSite(Product.SiteId);
                    _imageUrl = mediaService.GetContentImage(site, 
                        ContentType.Product, Product.Id);
                }
                
                return _imageUrl;
            }
        }

        /// <summary>
        /// The full product URL, built by UrlProvider from the content type and the product Id and
        /// then kept for later calls. Like ImageUrl, it needs Product to be set.
        /// </summary>
        public string NavigationUrl
        {
            get
            {
                if (string.IsNullOrEmpty(_navigationUrl))
                {
                    _navigationUrl = UrlProvider.GenerateFullNavigateUrl(
                        ContentType.Product, Product.Id, null);
                }
                return _navigationUrl;
            }
        }

		/// <summary>
		/// The length fixed at construction after the zero-to-100 default; RenderSummary and
		/// Manufacture use it.
		/// </summary>
		public int TruncationLength
		{
			get { return _truncateLength; }
		}

        /// <summary>
        /// Lets templates cut any HTML to a length of their choice through HtmlHelper.TruncateHtml
        /// with an empty suffix, independent of the stored truncation length.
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
			// Delegates to StringHelper with the caller's length; the stored truncation length is
			// not used.
			return MelraDex.Core.Helpers.StringHelper.SubstringAfterRemovingHtmlTags(original, truncationLength);
		}

		/// <summary>
		/// Returns the value of the first specification whose type name equals "description",
		/// ignoring case. It returns an empty string when no specifications were loaded or none
		/// match.
		/// </summary>
		public string Description
		{
            get
            {
                string description = string.Empty;
                if (_specifications != null)
                {
                    SpecificationInformation specification = 
                        _specifications.FirstOrDefault(s => s.SpecificationType.SpecType.ToLowerInvariant() == "description");
                    if (specification != null)
                    {
                        description = specification.Specification.SpecificationValue;
                    }
                }

                return description;
            }
		}

        /// <summary>
        /// Builds a new VendorDetail on each access, which reloads the vendor information through
        /// ProductService, and passes on this object's truncation length. It returns null when no
        /// manufacturer was found.
        /// </summary>
        public VendorDetail Manufacture
        {
            get
            {
                VendorDetail vendor = null;
                if (_vendor != null)
                {
                    vendor = new VendorDetail(_vendor.Id, _truncateLength);
                }

                return vendor;
            }
        }
        #endregion

		#region Image Methods
		/// <summary>
		/// Returns the image URL for a named size. Unlike ImageUrl, the result is not stored, so
		/// each call queries the services again; a product without an image gives an empty string.
		/// </summary>
		public string GetImageUrl(string imageSize)
		{
			string imageUrl = string.Empty;

			if (Product.HasImage)
			{
				var siteService = ServiceFactory.CreateService<SiteService>();
				MediaService mediaService = ServiceFactory.CreateService<MediaService>();

				Site site = siteService.GetSite(Product.SiteId);
				var thumbImageSize = mediaService.GetThumbImageSize(imageSize);

				// A size name that GetThumbImageSize maps to None falls back to the extra-large
				// image rather than the default size.
				if (thumbImageSize == ThumbImagesSize.None)
				{
					thumbImageSize = ThumbImagesSize.ExtraLargeImage;
				}

				imageUrl = mediaService.GetContentImage(site, ContentType.Product, Product.Id, thumbImageSize);
			}

			return imageUrl;
		}

		#endregion
	}
}
