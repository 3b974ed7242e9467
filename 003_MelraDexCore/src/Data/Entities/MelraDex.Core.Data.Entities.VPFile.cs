namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents a file in VP.
    /// </summary>
    [Serializable]
    public class VPFile
    {
        #region Properties

        /// <summary>
        /// Gets and sets the Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets and sets the FullName.
        /// </summary>
        public string FullName { get; set; }

        #endregion
    }
}
