using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents the location model for a rapid product.
    /// </summary>
    public class LocationModel
    {
        /// <summary>
        /// Gets or sets the location type ID.
        /// </summary>
        public LocationType LocationTypeId { get; set; }

        /// <summary>
        /// Gets or sets the location ID.
        /// </summary>
        public int LocationId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the location is excluded.
        /// </summary>
        public bool Exclude { get; set; }
    }
}
