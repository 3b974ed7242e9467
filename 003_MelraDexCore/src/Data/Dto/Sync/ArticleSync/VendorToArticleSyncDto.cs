/*
 * Holds one vendor-to-article link row for the article sync, read column by column from the
 * reader's current row, which the method never advances.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class VendorToArticleSyncDto : ISyncDto
    {
        public int VendorToArticleId { get; set; }
        public int VendorId { get; set; }
        public int ArticleId { get; set; }
        public int ArticleSectionId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Modified { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            VendorToArticleId = reader.GetInt32("vendor_to_article_id");
            VendorId = reader.GetInt32("vendor_id");
            ArticleId = reader.GetInt32("article_id");
            // Every key in this row is read with GetInt32 into a non-nullable int; only the two
            // dates are nullable.
            ArticleSectionId = reader.GetInt32("article_section_id");
            Enabled = reader.GetBoolean("enabled");
            Modified = reader.GetDateTime("modified");
            Created = reader.GetDateTime("created");
        }
    }
}
