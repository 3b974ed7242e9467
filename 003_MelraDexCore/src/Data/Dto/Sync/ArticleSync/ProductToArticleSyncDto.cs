/*
 * Holds one product-to-article link row, including the section it is placed in, copied from the
 * reader's current row. The caller is responsible for advancing the reader.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ProductToArticleSyncDto : ISyncDto
    {
        public int ProductToArticleId { get; set; }
        public int ProductId { get; set; }
        public int ArticleId { get; set; }
        /// <summary>
        /// SectionId is read from the section_id column, whereas VendorToArticleSyncDto reads
        /// article_section_id for its section.
        /// </summary>
        public int SectionId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Modified { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ProductToArticleId = reader.GetInt32("product_to_article_id");
            ProductId = reader.GetInt32("product_id");
            ArticleId = reader.GetInt32("article_id");
            SectionId = reader.GetInt32("section_id");
            Enabled = reader.GetBoolean("enabled");
            Modified = reader.GetDateTime("modified");
            Created = reader.GetDateTime("created");
        }
    }
}
