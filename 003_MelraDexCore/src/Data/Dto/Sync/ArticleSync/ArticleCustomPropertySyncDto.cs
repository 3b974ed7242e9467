/*
 * Carries one row linking an article to a custom property with a text value;
 * PopulateEntityFromReader fills every property from the named columns of the reader's current
 * row.
 */
namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ArticleCustomPropertySyncDto : ISyncDto
    {
        public int ArticleCustomPropertyId { get; set; }

        public int ArticleId { get; set; }

        public int CustomPropertyId { get; set; }

        public string CustomPropertyValue { get; set; }

        public bool Enabled { get; set; }

        public System.DateTime? Created { get; set; }

        public System.DateTime? Modified { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ArticleCustomPropertyId = reader.GetInt32("article_custom_property_id");
            this.ArticleId = reader.GetInt32("article_id");
            this.CustomPropertyId = reader.GetInt32("custom_property_id");
            // The value is held as plain text, and this DTO does no parsing of it.
            this.CustomPropertyValue = reader.GetString("custom_property_value");
            this.Enabled = reader.GetBoolean("enabled");
            this.Modified = reader.GetDateTime("modified");
            this.Created = reader.GetDateTime("created");
        }
    }
}
