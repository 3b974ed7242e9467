/*
 * Carries one article rating row for synchronisation: an integer rating tied to an article, and
 * optionally to a section and a user, plus the rater's nickname, email and IP details.
 * PopulateEntityFromReader fills the properties from the named columns of the reader's current
 * row, using the nullable getters for the section, the user and the numeric IP.
 */
namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ArticleRatingSyncDto : ISyncDto
    {
        public int ArticleRatingId { get; set; }

        public int? ArticleSectionId { get; set; }

        public int ArticleId { get; set; }

        public int Rating { get; set; }

        public int? UserId { get; set; }

        public string Nickname { get; set; }

        public string Email { get; set; }

        public string Ip { get; set; }

        public long? IPNumeric { get; set; }

        public System.DateTime? Created { get; set; }

        public System.DateTime? Modified { get; set; }

        public bool Enabled { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ArticleRatingId = reader.GetInt32("article_rating_id");
            this.ArticleId = reader.GetInt32("article_id");
            this.ArticleSectionId = reader.GetNullableInt32("article_section_id");
            this.Rating = reader.GetInt32("rating");
            this.UserId = reader.GetNullableInt32("user_id");
            // Nickname and Email differ from their columns nick_name and email_address, and from
            // the property names in ArticleCommentSyncDto, so match fields by column name when
            // copying between the two.
            this.Nickname = reader.GetString("nick_name");
            this.Email = reader.GetString("email_address");
            this.Ip = reader.GetString("ip");
            this.IPNumeric = reader.GetNullableInt64("ip_numeric");
            this.Enabled = reader.GetBoolean("enabled");
            this.Modified = reader.GetDateTime("modified");
            this.Created = reader.GetDateTime("created");
        }
    }
}
