/*
 * Holds one row linking a product to a vendor, with the vendor's role flags: manufacturer, seller,
 * get-quote and lead. It is filled from the current reader row by column name.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductToVendorSyncDto : ISyncDto
    {
        /// <summary>
        /// ProductToVendorToPriceSyncDto has a property with the same name and type.
        /// </summary>
        public int ProductToVendorId { get; set; }
        public int ProductId { get; set; }
        public int VendorId { get; set; }
        public bool IsManufacturer { get; set; }
        public bool IsSeller { get; set; }
        public bool ShowGetQuote { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public bool LeadEnabled { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ProductToVendorId = reader.GetInt32("product_to_vendor_id");
            ProductId = reader.GetInt32("product_id");
            VendorId = reader.GetInt32("vendor_id");
            IsManufacturer = reader.GetBoolean("is_manufacturer");
            IsSeller = reader.GetBoolean("is_seller");
            ShowGetQuote = reader.GetBoolean("show_get_quote");
            LeadEnabled = reader.GetBoolean("lead_enabled");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
