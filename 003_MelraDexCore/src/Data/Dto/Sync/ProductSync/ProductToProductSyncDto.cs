/*
 * Holds one row linking a parent product to a product, with SortOrder, Enabled and Created. It is
 * filled from the current reader row, once for each row of its result set.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductToProductSyncDto : ISyncDto
    {
        public int ParentProductId { get; set; }
        public int ProductId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public int SortOrder { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ParentProductId = reader.GetInt32("parent_product_id");
            ProductId = reader.GetInt32("product_id");
            SortOrder = reader.GetInt32("sort_order");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
