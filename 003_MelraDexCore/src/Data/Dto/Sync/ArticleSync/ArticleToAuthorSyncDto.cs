/*
 * Holds one article-to-author link row for the article sync. PopulateEntityFromReader copies the
 * reader's current row into the properties without calling Read, so moving between rows is left to
 * the caller.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ArticleToAuthorSyncDto : ISyncDto
    {
        public int ArticleToAuthorId { get; set; }
        public int ArticleId { get; set; }
        public int AuthorId { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// GiftCardId is read as a string, not as a number.
        /// </summary>
        public string GiftCardId { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Modified { get; set; }
        public bool Verified { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ArticleToAuthorId = reader.GetInt32("article_to_author_id");
            ArticleId = reader.GetInt32("article_id");
            AuthorId = reader.GetInt32("author_id");
            Enabled = reader.GetBoolean("enabled");
            // Modified and Created are read with GetDateTime, not with the nullable getter that
            // the article uses for its optional dates.
            Modified = reader.GetDateTime("modified");
            Created = reader.GetDateTime("created");
            GiftCardId = reader.GetString("gift_card_id");
            Verified = reader.GetBoolean("verified");
        }
    }
}
