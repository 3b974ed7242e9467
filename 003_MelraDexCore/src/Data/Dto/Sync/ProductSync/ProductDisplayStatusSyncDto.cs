/*
 * Holds one display-status row for a product, with an optional date window, an optional new rank,
 * a search rank and an include flag. It is filled from the current reader row.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductDisplayStatusSyncDto : ISyncDto
    {
        public int ProductId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? NewRank { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public double SearchRank { get; set; }
        public bool Include { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ProductId = reader.GetInt32("product_id");
            // StartDate, EndDate and NewRank use the nullable getters, while Created uses
            // GetDateTime even though its property is also nullable.
            StartDate = reader.GetNullableDateTime("start_date");
            EndDate = reader.GetNullableDateTime("end_date");
            SearchRank = reader.GetDouble("search_rank");
            NewRank = reader.GetNullableInt32("new_rank");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
            Include = reader.GetBoolean("include");
        }
    }
}
