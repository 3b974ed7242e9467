/*
 * Holds one exhibition vendor row: a vendor's booth, logo name and description within an
 * exhibition, linked to an article. PopulateEntityFromReader copies the reader's current row
 * without calling Read.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ExhibitionVendorSyncDto : ISyncDto
    {
        public int ExhibitionVendorId { get; set; }
        public int VendorId { get; set; }
        public string Booth { get; set; }
        public string LogoName { get; set; }
        public string Description { get; set; }
        public int ArticleId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        /// <summary>
        /// ExhibitionId is a long but is filled from GetInt32, so loaded values fit in an int;
        /// ExhibitionSyncDto holds the same key as an int.
        /// </summary>
        public long ExhibitionId { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ExhibitionVendorId = reader.GetInt32("exhibition_vendor_id");
            ArticleId = reader.GetInt32("article_id");
            Booth = reader.GetString("booth");
            Description = reader.GetString("description");
            LogoName = reader.GetString("logo_name");
            VendorId = reader.GetInt32("vendor_id");
            ExhibitionId = reader.GetInt32("exhibition_id");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
            Modified = reader.GetDateTime("modified");
        }
    }
}
