#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for DALArticleRating.
    /// </summary>
    [Serializable]
    public class ArticleRating : EntityBase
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
        /// Gets or sets the rating.
        /// </summary>
        /// <value>The rating.</value>
        public int Rating { get; set; }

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
        /// Gets or sets the ip.
        /// </summary>
        /// <value>The ip.</value>
        public string IP { get; set; }

        /// <summary>
        /// Nullable, unlike Lead.IPNumeric, so a rating can be stored without a numeric address.
        /// </summary>
        public long? IPNumeric { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email { get; set; }
  
        /// <summary>
        /// Prints the base line and then every rating field. Null nullable fields and null strings
        /// come out as empty text after the "=".
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nArticleId = {0}", ArticleId);
            value.AppendFormat("\nArticleSectionId = {0}", ArticleSectionId);
            value.AppendFormat("\nRating = {0}", Rating);
            value.AppendFormat("\nUserId = {0}", UserId);
            value.AppendFormat("\nNickname = {0}", Nickname);
            value.AppendFormat("\nIp = {0}", IP);
            value.AppendFormat("\nIpNumeric = {0}", IPNumeric);
            value.AppendFormat("\nEmail = {0}", Email);
            return value.ToString();
        }
    }

}
