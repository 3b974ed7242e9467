#region using

using System;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for DALForumPost.
    /// </summary>
    [Serializable]
    public class ForumThreadPost : EntityBase
    {
        /// <summary>
        /// Gets or sets the forum thread id.
        /// </summary>
        /// <value>The forum thread id.</value>
        public int ForumThreadId { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public int? UserId { get; set; }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>The subject.</value>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets the post.
        /// </summary>
        /// <value>The post.</value>
        public string Post { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public int Status { get; set; }

        /// <summary>
        /// Gets or sets the admin note.
        /// </summary>
        /// <value>The admin note.</value>
        public string AdminNote { get; set; }

        /// <summary>
        /// Stored apart from UserId, as on ForumThread.
        /// </summary>
        public bool IsPublicUser { get; set; }
    }
}
