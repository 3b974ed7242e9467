/*
 * Holds one row linking a vendor settings template to a currency, with a name, copied from the
 * reader's current row without advancing the reader.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.RapidMasterDataSync
{
    public class VendorSettingTemplateCurrencySyncDto : ISyncDto
    {
        public int VendorSettingTemplateCurrencyId { get; set; }
        public int VendorSettingsTemplateId { get; set; }
        public string Name { get; set; }
        public int CurrencyId { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// Created is a non-nullable DateTime, as in the category template type.
        /// </summary>
        public DateTime Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            VendorSettingTemplateCurrencyId = reader.GetInt32("vendor_settings_template_currency_id");
            VendorSettingsTemplateId = reader.GetInt32("vendor_settings_template_id");
            // Name comes from the vendor_settings_template_currency_name column, not from a plain
            // name column.
            Name = reader.GetString("vendor_settings_template_currency_name");
            CurrencyId = reader.GetInt32("currency_id");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
