/*
 * Carries one article parameter row pairing an article with a parameter type id and a text value;
 * PopulateEntityFromReader copies each named column of the reader's current row into the matching
 * property.
 */
namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ArticleParameterSyncDto : ISyncDto
    {
        public int ArticleParameterId { get; set; }

        public int ArticleId { get; set; }

        public int ParameterTypeId { get; set; }

        public string ArticleParameterValue { get; set; }

        public System.DateTime? Created { get; set; }

        public System.DateTime? Modified { get; set; }

        public bool Enabled { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ArticleParameterId = reader.GetInt32("article_parameter_id");
            this.ArticleId = reader.GetInt32("article_id");
            // Only the numeric type id is kept here; unlike the content type in
            // ActionContentSyncDto, it is not cast to an enum.
            this.ParameterTypeId = reader.GetInt32("parameter_type_id");
            this.ArticleParameterValue = reader.GetString("article_parameter_value");
            this.Enabled = reader.GetBoolean("enabled");
            this.Modified = reader.GetDateTime("modified");
            this.Created = reader.GetDateTime("created");
        }
    }
}
