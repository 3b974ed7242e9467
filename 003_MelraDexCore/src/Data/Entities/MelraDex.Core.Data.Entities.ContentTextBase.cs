namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents an ContentTextBase entity in VP.
    /// </summary>
    [Serializable]
    public class ContentTextBase : EntityBase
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
        /// Gets and sets the sort order of the Content Id.
        /// </summary>
        public int Rank { get; set; }

        #endregion
    }
}
