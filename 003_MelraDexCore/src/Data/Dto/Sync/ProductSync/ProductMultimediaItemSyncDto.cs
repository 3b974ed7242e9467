/*
 * Holds one multimedia item row for a product, with its type, title, thumbnail link and sort
 * order. It is filled from the current reader row by column name.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductMultimediaItemSyncDto : ISyncDto
    {
        public int ProductMultimediaItemId { get; set; }
        public int ProductId { get; set; }
        public MultimediaType Type { get; set; }
        public string Title { get; set; }
        public string ThumbnailLink { get; set; }
        public int SortOrder { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ProductMultimediaItemId = reader.GetInt32("product_multimedia_item_id");
            ProductId = reader.GetInt32("product_id");
            // The type column is read as a byte and cast to MultimediaType; C# does not check the
            // cast, so a byte with no matching enum member is stored as that raw value.
            Type = (MultimediaType)reader.GetByte("type");
            Title = reader.GetString("title");
            ThumbnailLink = reader.GetString("thumbnail_link");
            SortOrder = reader.GetInt32("sort_order");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
