/*
 * Holds one article-to-vendor link row for syncing, filled from a NullableDataReader by column
 * name through its ISyncDto method.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync
{
	public class ArticleToVendorSyncDto : ISyncDto
    {
        public int ArticleToVendor { get; set; }
        public int ArticleId { get; set; }
        public int VendorId { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Modified { get; set; }
        public bool Enabled { get; set; }

        #region ISyncDto Members

        /// <summary>
        /// Reads each column by its snake_case name, so renaming a column in the source query
        /// requires changing the matching string here.
        /// </summary>
        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ArticleToVendor = reader.GetInt32("article_to_vendor");
            this.ArticleId = reader.GetInt32("article_id");
            this.VendorId = reader.GetInt32("vendor_id");
            this.Enabled = reader.GetBoolean("enabled");
            this.Modified = reader.GetDateTime("modified");
            this.Created = reader.GetDateTime("created");
        }

        #endregion
    }
}
