/*
 * Holds one vendor price row with its currency, decimal price and four 64-bit country flag values.
 * ProductToVendorId names the product-to-vendor link it belongs to. It is filled from the current
 * reader row.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductToVendorToPriceSyncDto : ISyncDto
    {
        public int ProductVendorPriceId { get; set; }
        public int ProductToVendorId { get; set; }
        public long CurrencyId { get; set; }
        public decimal Price { get; set; }
        public long CountryFlag1 { get; set; }
        public long CountryFlag2 { get; set; }
        public long CountryFlag3 { get; set; }
        public long CountryFlag4 { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ProductVendorPriceId = reader.GetInt32("product_vendor_price_id");
            ProductToVendorId = reader.GetInt32("product_to_vendor_id");
            // CurrencyId is a long but is read with GetInt32, so the 32-bit column value is
            // widened.
            CurrencyId = reader.GetInt32("currency_id");
            // Read with GetDecimal into a decimal, which avoids the binary rounding a double would
            // add.
            Price = reader.GetDecimal("price");
            CountryFlag1 = reader.GetInt64("country_flag1");
            CountryFlag2 = reader.GetInt64("country_flag2");
            CountryFlag3 = reader.GetInt64("country_flag3");
            CountryFlag4 = reader.GetInt64("country_flag4");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
