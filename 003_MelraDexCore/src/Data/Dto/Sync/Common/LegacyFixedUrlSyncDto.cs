/*
 * Carries one older URL that points at a fixed URL through FixedUrlId, with its own query string;
 * PopulateEntityFromReader copies the named columns of the reader's current row.
 */
namespace MelraDex.Core.Data.Dto.Sync.Common
{
    public class LegacyFixedUrlSyncDto : ISyncDto
    {
        public int LegacyFixedUrlId { get; set; }

        public int FixedUrlId { get; set; }

        public string LegacyFixedUrl { get; set; }

        public string QueryString { get; set; }

        public bool Enabled { get; set; }

        public System.DateTime? Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.LegacyFixedUrlId = reader.GetInt32("legacy_fixed_url_id");
            this.FixedUrlId = reader.GetInt32("fixed_url_id");
            this.LegacyFixedUrl = reader.GetString("legacy_fixed_url");
            // This is the only GetNullableString call among these DTOs, so keep this getter when
            // changing the column mapping.
            this.QueryString = reader.GetNullableString("query_string");
            this.Enabled = reader.GetBoolean("enabled");
            this.Created = reader.GetDateTime("created");
        }
    }
}
