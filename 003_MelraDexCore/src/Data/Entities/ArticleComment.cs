#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a comment on an article.
    /// </summary>
    [Serializable]
    public class ArticleComment : EntityBase
    {
        /// <summary>
        /// Gets or sets the article id.
        /// </summary>
        /// <value>The article id.</value>
        public int ArticleId { get; set; }

        /// <summary>
        /// Gets or sets the article section id.
        /// </summary>
        /// <value>The article section id.</value>
        public int? ArticleSectionId { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public int? UserId { get; set; }

        /// <summary>
        /// Gets or sets the nickname.
        /// </summary>
        /// <value>The nickname.</value>
        public string Nickname { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the ip.
        /// </summary>
        /// <value>The ip.</value>
        public string IP { get; set; }

        /// <summary>
        /// Nullable, so a comment may carry no numeric form of its address; ToString prints an
        /// empty value in that case.
        /// </summary>
        public long? IPNumeric { get; set; }

        /// <summary>
        /// Gets or sets the reply to id.
        /// </summary>
        /// <value>The reply to id.</value>
        public int? ReplyToId { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public int? Status { get; set; }

        /// <summary>
        /// Gets or sets the admin note.
        /// </summary>
        /// <value>The admin note.</value>
        public string AdminNote { get; set; }

        /// <summary>
        /// Builds a multi-line log string: the base Id, Created, Modified and Enabled line first,
        /// then one "\nName = value" line per field. ReplyToId, Status and AdminNote are not
        /// printed.
        /// </summary>
        public override string ToString()
        {
            // Seeding the builder with the base text keeps the shared EntityBase fields at the
            // head of every entity's log output.
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nArticleId = {0}", ArticleId);
            value.AppendFormat("\nArticleSectionId = {0}", ArticleSectionId);
            value.AppendFormat("\nComment = {0}", Comment);
            value.AppendFormat("\nUserId = {0}", UserId);
            value.AppendFormat("\nNickname = {0}", Nickname);
            value.AppendFormat("\nIp = {0}", IP);
            value.AppendFormat("\nIpNumeric = {0}", IPNumeric);
            value.AppendFormat("\nEmail = {0}", Email);
            return value.ToString();
        }
    }
}
