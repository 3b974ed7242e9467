using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a store page slot object <see cref="AdvertisementSlot"/>.
    /// <remarks>
    /// BackingTable: cr_AdvertisementSlot
    /// </remarks>
    /// </summary>
    [Serializable]
    public class AdvertisementSlot : EntityBase
	{
        /// <summary>
        /// Gets or sets the <see cref="AdvertisementType"/> Id that is associated with this 
        /// <see cref="AdvertisementSlot"/>.
        /// </summary>
		public int AdvertisementTypeId { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Vendor"/> Id that is associated with this
        /// <see cref="AdvertisementSlot"/>.
        /// </summary>
		public int VendorId { get; set; }

        /// <summary>
        /// Gets or sets the url Id that this <see cref="AdvertisementSlot"/> is associated with.
        /// </summary>
		public int UrlId { get; set; }

        /// <summary>
        /// Gets or sets the description associated with this <see cref="AdvertisementSlot"/>.
        /// </summary>
		public string Description { get; set; }

        /// <summary>
        /// Gets or sets the start date for this <see cref="AdvertisementSlot"/>.
        /// </summary>
		public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date for this <see cref="AdvertisementSlot"/>.
        /// </summary>
		public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets the Impression Target for this <see cref="AdvertisementSlot"/>.
        /// </summary>
        public int? ImpressionTarget { get; set; }
	}
}
