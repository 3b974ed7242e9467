/*
 * Carries one parameter attached to an article section, made of a parameter type id and its text
 * value; PopulateEntityFromReader copies the named columns of the reader's current row into the
 * properties.
 */
namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ArticleSectionParameterSyncDto : ISyncDto
    {
        public int ArticleSectionParameterId { get; set; }

        public int ArticleSectionId { get; set; }

        public int ParameterType { get; set; }

        public string ArticleSectionParameterValue { get; set; }

        public System.DateTime? Created { get; set; }

        public System.DateTime? Modified { get; set; }

        public bool Enabled { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ArticleSectionParameterId = reader.GetInt32("article_section_parameter_id");
            this.Enabled = reader.GetBoolean("enabled");
            this.Created = reader.GetDateTime("created");
            this.Modified = reader.GetDateTime("modified");
            this.ArticleSectionId = reader.GetInt32("article_section_id");
            // The property is named ParameterType but holds the raw parameter_type_id integer, not
            // an enum value.
            this.ParameterType = reader.GetInt32("parameter_type_id");
            this.ArticleSectionParameterValue = reader.GetString("article_section_parameter_value");
        }
    }
}
