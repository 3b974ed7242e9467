#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a section of an article.
    /// </summary>
    [Serializable]
    public class ArticleSection : EntityBase
    {
        /// <summary>
        /// Gets or sets the article id.
        /// </summary>
        /// <value>The article id.</value>
        public int ArticleId { get; set; }

        /// <summary>
        /// Gets or sets the section title.
        /// </summary>
        /// <value>The section title.</value>
        public string SectionTitle { get; set; }

        /// <summary>
        /// Gets or sets the page number.
        /// </summary>
        /// <value>The page number.</value>
        public int PageNumber { get; set; }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        /// <value>The sort order.</value>
        public int SortOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is popup.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is popup; otherwise, <c>false</c>.
        /// </value>
        public bool IsPopup { get; set; }

        /// <summary>
        /// Gets or sets the preview image title.
        /// </summary>
        /// <value>The preview image title.</value>
        public string PreviewImageTitle { get; set; }

        /// <summary>
        /// Gets or sets the preview image code.
        /// </summary>
        /// <value>The preview image code.</value>
        public string PreviewImageCode { get; set; }

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string CssClass { get; set; }

        /// <summary>
        /// Nullable, so a section need not point at a template section.
        /// </summary>
        public int? TemplateSectionId { get; set; }

        public bool IsTemplateSection { get; set; }

        public bool ToggleSection { get; set; }

        public string ToggleText { get; set; }

        public string SectionName { get; set; }

        public bool HideWhenEmpty { get; set; }

        /// <summary>
        /// Unlike most entities here, these labels have no "=" between name and value.
        /// ToggleSection, ToggleText and HideWhenEmpty are not printed.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nArticleid {0}", ArticleId);
            value.AppendFormat("\nSectionName {0}", SectionName);
            value.AppendFormat("\nSectionTitle {0}", SectionTitle);
            value.AppendFormat("\nPageNumber {0}", PageNumber);
            value.AppendFormat("\nSortOrder {0}", SortOrder);
            value.AppendFormat("\nIsPopup {0}", IsPopup.ToString());
            value.AppendFormat("\nPreviewImageTitle {0}", PreviewImageTitle);
            value.AppendFormat("\nPreviewImageCode {0}", PreviewImageCode);
            value.AppendFormat("\nCssClass {0}", CssClass);
            value.AppendFormat("\nTemplateSectionId {0}", TemplateSectionId);
            value.AppendFormat("\nIsTemplateSection {0}", IsTemplateSection);
            return value.ToString();
        }
    }
}
