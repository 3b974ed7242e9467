/*
 * Carries one key/value setting attached to a fixed URL on a site; PopulateEntityFromReader copies
 * the named columns of the reader's current row.
 */
namespace MelraDex.Core.Data.Dto.Sync.Common
{
    public class FixedUrlSettingsSyncDto : ISyncDto
    {
        public int FixedUrlSettingId { get; set; }

        public int FixedUrlId { get; set; }

        public string FixedUrlSettingValue { get; set; }

        public string FixedUrlSettingKey { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Only a creation time is kept; unlike most of these DTOs, there is no Modified property
        /// and no modified column is read.
        /// </summary>
        public System.DateTime? Created { get; set; }

        public int SiteId { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.FixedUrlSettingId = reader.GetInt32("fixed_url_setting_id");
            this.FixedUrlId = reader.GetInt32("fixed_url_id");
            this.FixedUrlSettingKey = reader.GetString("fixed_url_setting_key");
            this.FixedUrlSettingValue = reader.GetString("fixed_url_setting_value");
            this.SiteId = reader.GetInt32("site_id");
            this.Enabled = reader.GetBoolean("enabled");
            this.Created = reader.GetDateTime("created");
        }
    }
}
