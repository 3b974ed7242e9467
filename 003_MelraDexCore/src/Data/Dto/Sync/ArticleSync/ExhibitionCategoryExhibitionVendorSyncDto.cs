/*
 * Holds one row that links an exhibition category to an exhibition vendor, with a sort position.
 * The row is filled from the reader's current row without advancing the reader.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ExhibitionCategoryExhibitionVendorSyncDto : ISyncDto
    {
        public int ExhibitionCategoryToExhibitionVendorId { get; set; }
        public int ExhibitionCategoryId { get; set; }
        public int ExhibitionVendorId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        /// <summary>
        /// SortOrder is a long but is read with GetInt32 below, so loaded values stay within the
        /// int range; ExhibitionCategorySyncDto keeps its own SortOrder as an int.
        /// </summary>
        public long SortOrder { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ExhibitionCategoryToExhibitionVendorId = reader.GetInt32("exhibition_category_to_exhibition_vendor_id");
            ExhibitionCategoryId = reader.GetInt32("exhibition_category_id");
            ExhibitionVendorId = reader.GetInt32("exhibition_vendor_id");
            SortOrder = reader.GetInt32("sort_order");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
            Modified = reader.GetDateTime("modified");
        }
    }
}
