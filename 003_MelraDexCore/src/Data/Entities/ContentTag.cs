#region using

using System;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a content tags.
    /// </summary>
    [Serializable]
    public class ContentTag : EntityBase
    {
        
        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>The type of the content.</value>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets the content id.
        /// </summary>
        /// <value>The content id.</value>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets or sets the site id.
        /// </summary>
        /// <value>The site id.</value>
        public int SiteId { get; set; }
    }
}
