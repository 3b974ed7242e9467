/*
 * Wraps one category, loaded by id through the category service, for template scripts, offering
 * full, summary and list HTML renders plus a cached navigation URL. The category service comes
 * from a field initializer, so it exists before the constructor fetches the category. The
 * truncation length fixed in the constructor governs how much of the description RenderSummary
 * shows. The render methods write through an HtmlTextWriter over an invariant-culture StringWriter
 * and return an empty string when no category was found.
 */
using System;
using System.IO;
using System.Globalization;
using System.Web.UI;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Web.UI;
using MelraDex.Core.Web;

namespace MelraDex.Core.Templating
{
    public class CategoryDetail : IBaseScriptingContent
    {
        private Category _category;
        private int _truncateLength;
        private string _navigationUrl;
        /// <summary>
        /// Field initializers run before the constructor body, so this service is ready for
        /// GetById.
        /// </summary>
        private CategoryService _categoryService = ServiceFactory.CreateService<CategoryService>();

        public Category Category
        {
            get
            {
                return _category;
            }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="categoryId">the id of the desired category</param>
        public CategoryDetail(int categoryId, int truncateLength)
        {
            _category = _categoryService.GetById(categoryId);
            // Zero means use the default, so 0 becomes 100, while any other value, negatives
            // included, is kept as given.
            if (truncateLength == 0)
            {
                truncateLength = 100;
            }
            _truncateLength = truncateLength;
        }

        /// <summary>
        /// Retrieves the Full render of this Category.
        /// </summary>
        public string Render()
        {
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter htmlText = new HtmlTextWriter(sw);

            // The full render is a one-cell table with the name as heading and the whole
            // description if present. It adds a view link when NavigationUrl is non-empty.
            if (Category != null)
            {
                htmlText.RenderBeginTag(HtmlTextWriterTag.Table);
                htmlText.RenderBeginTag(HtmlTextWriterTag.Tr);
                htmlText.RenderBeginTag(HtmlTextWriterTag.Td);

                htmlText.RenderBeginTag(HtmlTextWriterTag.H3);
                htmlText.Write(Category.Name);
                htmlText.RenderEndTag();

                if (!String.IsNullOrEmpty(Category.Description))
                {
                    htmlText.RenderBeginTag(HtmlTextWriterTag.P);
                    htmlText.Write(Category.Description);
                    htmlText.RenderEndTag();
                }

                string navigationurl = NavigationUrl;
                if (!String.IsNullOrEmpty(navigationurl))
                {
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Href, navigationurl);
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Title, Category.Name);
                    htmlText.RenderBeginTag(HtmlTextWriterTag.A);
                    htmlText.Write("view");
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
        /// Retrieves the Summary html render of this Category.
        /// </summary>
        public string RenderSummary()
        {
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter htmlText = new HtmlTextWriter(sw);

            // Same table as Render, but the description may be shortened.
            if (Category != null)
            {
                htmlText.RenderBeginTag(HtmlTextWriterTag.Table);
                htmlText.RenderBeginTag(HtmlTextWriterTag.Tr);
                htmlText.RenderBeginTag(HtmlTextWriterTag.Td);

                htmlText.RenderBeginTag(HtmlTextWriterTag.H3);
                htmlText.Write(Category.Name);
                htmlText.RenderEndTag();

                if (!String.IsNullOrEmpty(Category.Description))
                {
                    htmlText.RenderBeginTag(HtmlTextWriterTag.P);
                    // The description is cut only when its raw length, markup included, exceeds
                    // the limit. With limit 100, a 250-character description goes through
                    // TruncateHtml with an empty suffix, while an 80-character one is written
                    // whole.
                    if (Category.Description.Length > _truncateLength)
                    {
                        htmlText.Write(HtmlHelper.TruncateHtml(Category.Description, _truncateLength, ""));
                    }
                    else
                    {
                        htmlText.Write(Category.Description);
                    }
                    htmlText.RenderEndTag();
                }

                string navigationurl = NavigationUrl;
                if (!String.IsNullOrEmpty(navigationurl))
                {
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Href, navigationurl);
                    htmlText.AddAttribute(HtmlTextWriterAttribute.Title, Category.Name);
                    htmlText.RenderBeginTag(HtmlTextWriterTag.A);
                    htmlText.Write("view");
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
        /// Retrieves the Html list render of this Category with a linktext.
        /// </summary>
        public string RenderList()
        {
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter htmlText = new HtmlTextWriter(sw);

            if (Category != null)
            {
                htmlText.AddAttribute(HtmlTextWriterAttribute.Title, Category.Name);
                // The name serves as both tooltip and link text.
                htmlText.AddAttribute(HtmlTextWriterAttribute.Href, NavigationUrl);
                htmlText.RenderBeginTag(HtmlTextWriterTag.A);
                htmlText.Write(Category.Name);
                htmlText.RenderEndTag();
            }

            string returnValue = sw.ToString();

            sw.Dispose();
            htmlText.Dispose();

            return returnValue;
        }

        /// <summary>
        /// Category's associated image Url.
        /// </summary>
        /// <remarks>
        /// Not Associated with the category itself
        /// </remarks>
        public string ImageUrl
        {
            get
            {
                // Always empty, since no image is tied to a category here.
                return String.Empty;
            }
        }

        /// <summary>
        /// Category's NavigateUrl
        /// </summary>
        public string NavigationUrl
        {
            get
            {
                // Built on first read and cached once non-empty. It reads Category.Id, so it needs
                // a loaded category; the render methods reach it only after checking Category.
                if (String.IsNullOrEmpty(_navigationUrl))
                {
                    _navigationUrl = UrlProvider.GenerateFullNavigateUrl(ContentType.Category, Category.Id, null);
                }
                return _navigationUrl;
            }
        }

        public int TruncationLength
        {
            get
            {
                return _truncateLength;
            }
        }

        public string Truncate(string html, int truncationLength)
        {
            // The empty suffix means nothing marks where the HTML was cut.
            return HtmlHelper.TruncateHtml(html, truncationLength, "");
        }

        public string Substring(string original, int truncationLength)
        {
            // Delegates to the helper that takes a substring after removing tags, using the length
            // passed in rather than the stored one.
            return MelraDex.Core.Helpers.StringHelper.SubstringAfterRemovingHtmlTags(original, truncationLength);
        }

    }
}
