namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents an Content to Content entity in VP.
    /// </summary>
    [Serializable]
    public class ContentToContent : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the content id.
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets and sets the content type.
        /// </summary>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets and sets the associated content id.
        /// </summary>
        public int AssociatedContentId { get; set; }

        /// <summary>
        /// Gets and sets the associated content type.
        /// </summary>
        public ContentType AssociatedContentType { get; set; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets and sets the SiteId.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets and sets the AssociatedSiteId.
        /// </summary>
        public int AssociatedSiteId { get; set; }

        /// <summary>
        /// Gets and sets the SortOrder.
        /// </summary>
        public int SortOrder { get; set; }
        #endregion
    }
}
