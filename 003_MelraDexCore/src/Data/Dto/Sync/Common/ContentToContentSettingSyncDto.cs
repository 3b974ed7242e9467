/*
 * Carries one name/value setting attached to a content-to-content link through ContentToContentId;
 * PopulateEntityFromReader copies the named columns of the reader's current row into the
 * properties.
 */
namespace MelraDex.Core.Data.Dto.Sync.Common
{
    public class ContentToContentSettingSyncDto : ISyncDto
    {
        public int ContentToContentSettingId { get; set; }

        public int ContentToContentId { get; set; }

        public string SettingName { get; set; }

        public string SettingValue { get; set; }

        public bool Enabled { get; set; }

        public System.DateTime? Created { get; set; }

        public System.DateTime? Modified { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ContentToContentSettingId = reader.GetInt32("content_to_content_setting_id");
            this.ContentToContentId = reader.GetInt32("content_to_content_id");
            this.SettingName = reader.GetString("setting_name");
            // Both the setting name and its value stay strings, so the meaning of each setting is
            // left to whoever reads it.
            this.SettingValue = reader.GetString("setting_value");
            this.Enabled = reader.GetBoolean("enabled");
            this.Created = reader.GetDateTime("created");
            this.Modified = reader.GetDateTime("modified");
        }
    }
}
