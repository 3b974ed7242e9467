namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents an Metadata entity in VP.
    /// </summary>
    [Serializable]
    public class Metadata : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets and sets the Value.
        /// </summary>
        public string Value { get; set; }

        #endregion
    }
}
