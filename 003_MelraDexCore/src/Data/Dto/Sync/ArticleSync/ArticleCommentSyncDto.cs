/*
 * Holds one article comment row for synchronisation. PopulateEntityFromReader copies each named
 * column of the reader's current row into its property, and leaves moving or closing the reader to
 * the caller. The section, user, numeric IP, reply target and status columns go through the
 * nullable getters, so a missing value there stays null.
 */
namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ArticleCommentSyncDto : ISyncDto
    {
        public int ArticleCommentId { get; set; }

        public int ArticleId { get; set; }

        public int? ArticleSectionId { get; set; }

        public string Comment { get; set; }

        public int? UserId { get; set; }

        public string NickName { get; set; }

        public string EmailAddress { get; set; }

        public string Ip { get; set; }

        public long? IpNumeric { get; set; }

        public System.DateTime? Created { get; set; }

        public System.DateTime? Modified { get; set; }

        public bool Enabled { get; set; }

        public int? ReplyToId { get; set; }

        public int? Status { get; set; }

        public string AdminNote { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            // Columns are looked up by name, so the order of these assignments has no effect on
            // the result.
            this.ArticleCommentId = reader.GetInt32("article_comment_id");
            this.ArticleId = reader.GetInt32("article_id");
            this.ArticleSectionId = reader.GetNullableInt32("article_section_id");
            this.Comment = reader.GetString("comment");
            this.UserId = reader.GetNullableInt32("user_id");
            this.NickName = reader.GetString("nick_name");
            this.EmailAddress = reader.GetString("email_address");
            this.Ip = reader.GetString("ip");
            this.IpNumeric = reader.GetNullableInt64("ip_numeric");
            this.Enabled = reader.GetBoolean("enabled");
            this.Created = reader.GetDateTime("created");
            this.Modified = reader.GetDateTime("modified");
            // The property drops "comment" from the column name reply_to_comment_id, so renaming
            // either side must keep this mapping.
            this.ReplyToId = reader.GetNullableInt32("reply_to_comment_id");
            this.Status = reader.GetNullableInt32("status");
            this.AdminNote = reader.GetString("admin_note");
        }
    }
}
