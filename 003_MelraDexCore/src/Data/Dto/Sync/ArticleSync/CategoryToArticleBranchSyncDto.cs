/*
 * Carries one category-to-article-branch row for the article sync by copying the reader's current
 * row into its properties. The method never calls Read, so the caller moves the reader between
 * rows.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class CategoryToArticleBranchSyncDto : ISyncDto
    {
        public int CategoryToArticleBranchId { get; set; }
        public int CategoryId { get; set; }
        public int ArticleId { get; set; }
        public int CategoryBranchTypeId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Modified { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            CategoryToArticleBranchId = reader.GetInt32("category_to_article_branch_id");
            CategoryId = reader.GetInt32("category_id");
            ArticleId = reader.GetInt32("article_id");
            // CategoryBranchTypeId is kept as a plain int; no enum cast is applied to it here.
            CategoryBranchTypeId = reader.GetInt32("category_branch_type_id");
            Enabled = reader.GetBoolean("enabled");
            Modified = reader.GetDateTime("modified");
            Created = reader.GetDateTime("created");
        }
    }
}
