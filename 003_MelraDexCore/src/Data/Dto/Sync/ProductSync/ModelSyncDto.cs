/*
 * Holds one model row, filled from the current row of a NullableDataReader by column name.
 * SyncDTOFactory builds a list of these, one per row of the model result set, which ProductSyncDto
 * stores in its Model collection.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ModelSyncDto : ISyncDto
    {
        public int ModelId { get; set; }
        public string Name { get; set; }
        public int ProductId { get; set; }

		public bool Enabled { get; set; }
	    public DateTime? Created { get; set; }
        public int DisplayOrder { get; set; }
        public string CatalogNumber { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ModelId = reader.GetInt32("model_id");
            Name = reader.GetString("name");
            ProductId = reader.GetInt32("product_id");
            DisplayOrder = reader.GetInt32("display_order");
            CatalogNumber = reader.GetString("catalog_number");
			Enabled = reader.GetBoolean("enabled");
			Created = reader.GetDateTime("created");
        }
    }
}
