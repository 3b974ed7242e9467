using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="Segment"/> entity
    /// </summary>
    [Serializable]
    public class Segment: EntityBase
    {
        /// <summary>
        /// Gets or sets the SiteId
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the Segment Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Segment Type
        /// </summary>
        public SegmentType Type { get; set; }

        /// <summary>
        /// Gets or sets the Segment CappedApplicable property.
        /// </summary>
        public bool CappedApplicable { get; set; }
    }
}
