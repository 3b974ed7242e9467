namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents an File entity in VP.
    /// </summary>
    [Serializable]
    public class File : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the Site Id.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets and sets the FileName.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets and sets the MimeType.
        /// </summary>
        public string MimeType { get; set; }

        #endregion
    }
}
