namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents an custom property entity in VP.
    /// </summary>
    [Serializable]
    public class CustomProperty : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the Site Id.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets and sets the PropertyName.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets and sets the PropertyDataType.
        /// </summary>
        public string PropertyDataType { get; set; }

        /// <summary>
        /// Gets and sets the IsNullable.
        /// </summary>
        public bool IsNullable { get; set; }

        #endregion
    }
}
