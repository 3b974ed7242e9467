/*
 * Holds one row linking a product compression group to a product: the two ids plus Enabled and
 * Created. It is filled from the current reader row, once for each row of its result set.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductCompressionGroupToProductSyncDto : ISyncDto
    {
        public int ProductCompressionGroupId { get; set; }
        public int ProductId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ProductCompressionGroupId = reader.GetInt32("product_compression_group_id");
            ProductId = reader.GetInt32("product_id");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
