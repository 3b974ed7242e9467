/*
 * Holds one name/value setting row tied to a product multimedia item through
 * ProductMultimediaItemId. It is filled from the current reader row, and SyncDTOFactory creates
 * one instance for each row of its result set.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductMultimediaItemSettingSyncDto : ISyncDto
    {
        public int ProductMultimediaItemId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ProductMultimediaItemId = reader.GetInt32("product_multimedia_item_id");
            Name = reader.GetString("name");
            Value = reader.GetString("value");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
