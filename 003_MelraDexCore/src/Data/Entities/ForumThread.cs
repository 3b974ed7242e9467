#region using

using System;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for DALForumThread.
    /// </summary>
    [Serializable]
    public class ForumThread : EntityBase
    {
        /// <summary>
        /// Gets or sets the topic id.
        /// </summary>
        /// <value>The topic id.</value>
        public int TopicId { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public int? UserId { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public int Status { get; set; }

        /// <summary>
        /// Stored apart from UserId. The two are not tied together in this class.
        /// </summary>
        public bool IsPublicUser { get; set; }
       
    }
}
