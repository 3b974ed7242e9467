namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents an ContentMetadata entity in VP.
    /// </summary>
    [Serializable]
    public class ContentMetadata : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the Site Id.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets and sets the ContentType.
        /// </summary>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets and sets the Content Id.
        /// </summary>
        public int ContentId { get; set; }
        /// <summary>
        /// Title, Keywords, Description, NoIndex and ReferrerType are the per-content metadata
        /// values. NoIndex is held as a string, not a bool, so any text value passes through
        /// unchanged.
        /// </summary>
        public string Title { get; set; }
        public string Keywords { get; set; }
        public string Description { get; set; }
        public string NoIndex { get; set; }
        public MetaReferrerPolicyType ReferrerType { get; set; }

        #endregion
    }
}
