namespace MelraDex.Elastic.Core.Data.Entities
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    /// <summary>
    /// Base Entity shared across the Entities used for sharing the data between this two systems.
    /// Not to use entity framework for the data retrieval and storage
    /// </summary>
    [Serializable()]
    public abstract class EntityBase
    {
        /// <summary>
        /// Gets or sets the ID of the entity
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets the Created date and time of the entity
        /// </summary>
        public DateTime Created { get; internal set; }

        /// <summary>
        /// Gets the last modified date and time of the entity
        /// </summary>
        public DateTime Modified { get; internal set; }

        /// <summary>
        /// Gets or sets the enabled status of the entity.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object[])", Justification = "Formatting the string based on the culture information is not helpful here.")]
        public override string ToString()
        {
            // InvariantCulture keeps the Created and Modified date text the same on every server
            // culture, so log output compares across machines.
            return string.Format(
                CultureInfo.InvariantCulture,
                "Id = {0}, Created = {1}, Modified = {2}, Enabled = {3}",
                Id,
                Created,
                Modified,
                Enabled);
        }
    }
}
