/*
 * Carries one article resource row: a typed, coded item inside an article section, ordered by
 * SortOrder and optionally linked to a parent resource and to a template resource.
 * PopulateEntityFromReader copies the named columns of the reader's current row, and uses the
 * nullable getter only for those two optional links.
 */
namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ArticleResourceSyncDto : ISyncDto
    {
        public int ArticleResourceId { get; set; }

        public int ArticleResourceTypeId { get; set; }

        /// <summary>
        /// Here the section id is a required int, whereas comments and ratings hold it as int?.
        /// </summary>
        public int ArticleSectionId { get; set; }

        public int? ParentArticleResourceId { get; set; }

        public int? TemplateArticleResourceId { get; set; }

        public string ArticleResourceCode { get; set; }

        public bool Enabled { get; set; }

        public int SortOrder { get; set; }

        public System.DateTime? Created { get; set; }

        public System.DateTime? Modified { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ArticleResourceId = reader.GetInt32("article_resource_id");
            this.ArticleResourceTypeId = reader.GetInt32("article_resource_type_id");
            this.ArticleSectionId = reader.GetInt32("article_section_id");
            this.ArticleResourceCode = reader.GetString("article_resource_code");
            this.Enabled = reader.GetBoolean("enabled");
            this.ParentArticleResourceId = reader.GetNullableInt32("parent_article_resource_id");
            this.TemplateArticleResourceId = reader.GetNullableInt32("template_article_resource_id");
            this.SortOrder = reader.GetInt32("sort_order");
            this.Created = reader.GetDateTime("created");
            this.Modified = reader.GetDateTime("modified");
        }
    }
}
