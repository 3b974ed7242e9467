namespace MelraDex.Core.Data.Entities
{
    using System;
    using MelraDex.Core.Data.Collections;

    /// <summary>
    /// Represents a directory in VP.
    /// </summary>
    [Serializable]
    public class VPDirectory
    {
        /// <summary>
        /// The collection is created with the instance and exposed read-only, so Directories is
        /// never null. Callers add to it rather than replace it.
        /// </summary>
        private VPDirectoryCollection _directoryCollection = new VPDirectoryCollection();

        #region Properties

        /// <summary>
        /// Gets the subdirectories.
        /// </summary>
        public VPDirectoryCollection Directories
        {
            get { return _directoryCollection; }
        }

        /// <summary>
        /// Gets and sets the DirectoryName.
        /// </summary>
        public string DirectoryName { get; set; }

        /// <summary>
        /// Gets and sets the DirectoryFullPath.
        /// </summary>
        public string DirectoryFullPath { get; set; }

        #endregion
    }
}
