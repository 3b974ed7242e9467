/*
 * Holds one row linking a vendor settings template to a category, copied from the reader's current
 * row without advancing the reader.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.RapidMasterDataSync
{
    public class VendorSettingTemplateCategorySyncDto : ISyncDto
    {
        public int VendorSettingTemplateCategoryId { get; set; }
        public int VendorSettingsTemplateId { get; set; }
        public int CategoryId { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// Created is a non-nullable DateTime here, unlike the nullable dates in the article sync
        /// types.
        /// </summary>
        public DateTime Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            // The property is filled from the vendor_settings_template_category_id column.
            VendorSettingTemplateCategoryId = reader.GetInt32("vendor_settings_template_category_id");
            VendorSettingsTemplateId = reader.GetInt32("vendor_settings_template_id");
            CategoryId = reader.GetInt32("category_id");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
