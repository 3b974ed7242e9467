/*
 * Holds one row linking a product to a search option, with the option's name and a locked flag. It
 * is filled from the current reader row.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductToSearchOptionSyncDto : ISyncDto
    {
        public int ProductId { get; set; }
        public int SearchOptionId { get; set; }
        public string SearchOptionName { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        /// <summary>
        /// Modified and ProductToSearchOptionId are not assigned in PopulateEntityFromReader, so
        /// after a read they hold null.
        /// </summary>
        public DateTime? Modified { get; set; }
        public bool Locked { get; set; }
        public long? ProductToSearchOptionId { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ProductId = reader.GetInt32("product_id");
            SearchOptionId = reader.GetInt32("search_option_id");
            SearchOptionName = reader.GetString("search_option_name");
            Locked= reader.GetBoolean("locked");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
