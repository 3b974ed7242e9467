/*
 * Holds one row linking a product to a URL, with four 64-bit country flag values. It is filled
 * from the current reader row by column name.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductToUrlSyncDto : ISyncDto
    {
        public int ProductToUrlId { get; set; }
        public int ProductId { get; set; }
        public int UrlId { get; set; }
        public long CountryFlag1 { get; set; }
        public long CountryFlag2 { get; set; }
        public long CountryFlag3 { get; set; }
        public long CountryFlag4 { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            // The ProductToUrlId property is filled from the column named product_url_id, not
            // product_to_url_id, so the query must return a column by that name.
            ProductToUrlId = reader.GetInt32("product_url_id");
            ProductId = reader.GetInt32("product_id");
            UrlId = reader.GetInt32("url_id");
            CountryFlag1 = reader.GetInt64("country_flag1");
            CountryFlag2 = reader.GetInt64("country_flag2");
            CountryFlag3 = reader.GetInt64("country_flag3");
            CountryFlag4 = reader.GetInt64("country_flag4");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
