using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents the Advertisement Type object.
    /// </summary>
    [Serializable]
    public class AdvertisementType: EntityBase
    {
        /// <summary>
        /// Gets or sets the string Name associated with the AdvertisementType object.
        /// </summary>
        public string AdvertisementTypeName { get; set; }

        /// <summary>
        /// Gets or sets the Id associated with the Site object.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Height of the Advertisement slot.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Width of the Avertisement slot.
        /// </summary>
        public int Width { get; set; }
    }
}
