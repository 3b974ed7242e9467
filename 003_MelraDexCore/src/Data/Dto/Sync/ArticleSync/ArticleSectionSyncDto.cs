/*
 * Carries one article section row with its layout and display settings: page number and sort order
 * for placement, image and preview fields, popup and toggle settings, and template links.
 * PopulateEntityFromReader copies each named column of the reader's current row into its property.
 * Only the template section id goes through the nullable getter, while the six flags are read as
 * plain booleans.
 */
namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ArticleSectionSyncDto : ISyncDto
    {
        public int ArticleSectionId { get; set; }

        public int ArticleId { get; set; }

        /// <summary>
        /// Null when the row names no template section; the reader's nullable getter supplies that
        /// null.
        /// </summary>
        public int? TemplateSectionId { get; set; }

        public string SectionTitle { get; set; }

        public string SectionName { get; set; }

        public int PageNumber { get; set; }

        public int SortOrder { get; set; }

        public bool Enabled { get; set; }

        public System.DateTime? Modified { get; set; }

        public System.DateTime? Created { get; set; }

        public bool HasImage { get; set; }

        public string CssClass { get; set; }

        public bool IsPopup { get; set; }

        public string PreviewImageTitle { get; set; }

        public string PreviewImageCode { get; set; }

        public bool IsTemplateSection { get; set; }

        public bool ToggleSection { get; set; }

        public string ToggleText { get; set; }

        public bool HideWhenEmpty { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ArticleSectionId = reader.GetInt32("article_section_id");
            this.ArticleId = reader.GetInt32("article_id");
            this.SectionTitle = reader.GetString("section_title");
            this.PageNumber = reader.GetInt32("page_number");
            this.SortOrder = reader.GetInt32("sort_order");
            this.Enabled = reader.GetBoolean("enabled");
            this.Modified = reader.GetDateTime("modified");
            this.Created = reader.GetDateTime("created");
            this.HasImage = reader.GetBoolean("has_image");
            this.CssClass = reader.GetString("css_class");
            this.IsPopup = reader.GetBoolean("is_popup");
            this.PreviewImageTitle = reader.GetString("preview_image_title");
            this.PreviewImageCode = reader.GetString("preview_image_code");
            this.IsTemplateSection = reader.GetBoolean("is_template_section");
            this.TemplateSectionId = reader.GetNullableInt32("template_section_id");
            this.ToggleSection = reader.GetBoolean("toggle_section");
            this.ToggleText = reader.GetString("toggle_text");
            // SectionName is read last though it is declared second; since columns are fetched by
            // name, the order of these assignments can change freely.
            this.SectionName = reader.GetString("section_name");
            this.HideWhenEmpty = reader.GetBoolean("hide_when_empty");
        }
    }
}
