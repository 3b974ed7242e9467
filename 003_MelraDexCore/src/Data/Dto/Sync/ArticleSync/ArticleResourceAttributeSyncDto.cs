/*
 * Carries one name/value attribute attached to an article resource through ArticleResourceId;
 * PopulateEntityFromReader copies the seven columns of the reader's current row into the seven
 * properties.
 */
namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ArticleResourceAttributeSyncDto : ISyncDto
    {
        public int ArticleResourceAttributeId { get; set; }

        public int ArticleResourceId { get; set; }

        public string ArticleResourceAttributeName { get; set; }

        public string ArticleResourceAttributeValue { get; set; }

        public bool Enabled { get; set; }

        public System.DateTime? Created { get; set; }

        public System.DateTime? Modified { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ArticleResourceAttributeId = reader.GetInt32("article_resource_attribute_id");
            // The resource link is read with the non-nullable GetInt32, unlike the optional links
            // elsewhere in these DTOs.
            this.ArticleResourceId = reader.GetInt32("article_resource_id");
            this.ArticleResourceAttributeName = reader.GetString("article_resource_attribute_name");
            this.ArticleResourceAttributeValue = reader.GetString("article_resource_attribute_value");
            this.Enabled = reader.GetBoolean("enabled");
            this.Modified = reader.GetDateTime("modified");
            this.Created = reader.GetDateTime("created");
        }
    }
}
