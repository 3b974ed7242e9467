/*
 * Fills a vendor settings template from a NullableDataReader, reading the template's own columns
 * first, then its category and currency children through SyncDTOFactory.
 */
using System;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dto.Sync.RapidMasterDataSync
{
    public class VendorSettingTemplateSyncDto : ISyncDto
    {
        public IEnumerable<VendorSettingTemplateCategorySyncDto> VendorSettingTemplateCategory { get; set; }
        public IEnumerable<VendorSettingTemplateCurrencySyncDto> VendorSettingTemplateCurrency { get; set; }
        public int VendorSettingsTemplateId { get; set; }
        public int VendorId { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
        public bool Enabled { get; set; }
        public DateTime Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            // Overwrites the fields on every row read, so with several rows the last row's values
            // remain; with no rows, the fields keep their defaults.
            while (reader.Read())
            {
                VendorSettingsTemplateId = reader.GetInt32("vendor_settings_template_id");
                VendorId = reader.GetInt32("vendor_id");
                Name = reader.GetString("vendor_settings_template_name");
                SortOrder = reader.GetInt32("sort_order");
                Enabled = reader.GetBoolean("enabled");
                Created = reader.GetDateTime("created");
            }

            // Runs only after the loop has exhausted the first result set, and passes the same
            // reader for category and then currency.
            VendorSettingTemplateCategory = SyncDTOFactory.ProcessChildEntities<VendorSettingTemplateCategorySyncDto>(reader);
            VendorSettingTemplateCurrency = SyncDTOFactory.ProcessChildEntities<VendorSettingTemplateCurrencySyncDto>(reader);
        }
    }
}
