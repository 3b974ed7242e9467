/*
 * Holds one product-to-category link row with the category name. It is filled from the current
 * reader row.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductToCategorySyncDto : ISyncDto
    {
        /// <summary>
        /// CategoryId and ProductId are long but filled with GetInt32, so each value is widened
        /// from a 32-bit int.
        /// </summary>
        public long CategoryId { get; set; }
        public string CategoryName { get; set; }
        public long ProductId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            CategoryName = reader.GetString("category_name");
            ProductId = reader.GetInt32("product_id");
            CategoryId = reader.GetInt32("category_id");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
