/*
 * Holds one exhibition-vendor-special row with a title, description and image name, tied to an
 * exhibition vendor through ExhibitionVendorId. The reader's current row is copied without
 * advancing the reader.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ExhibitionVendorSpecialSyncDto : ISyncDto
    {
        public int ExhibitionVendorSpecialId { get; set; }
        public int ExhibitionVendorId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageName { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ExhibitionVendorSpecialId = reader.GetInt32("exhibition_vendor_special_id");
            // Columns are looked up by name, so these assignments can run in a different order
            // from the property declarations without changing the result.
            Description = reader.GetString("description");
            ExhibitionVendorId = reader.GetInt32("exhibition_vendor_id");
            ImageName = reader.GetString("image_name");
            Title = reader.GetString("title");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
            Modified = reader.GetDateTime("modified");
        }
    }
}
