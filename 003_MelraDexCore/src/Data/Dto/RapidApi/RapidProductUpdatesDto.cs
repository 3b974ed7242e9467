using MelraDex.Core.Data.Dto.Rapid.ArchivedProducts;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dto.RapidApi
{
    /// <summary>
    /// This is a class representing a Data Transfer Object (DTO) that encapsulates
    /// a rapid product update request.
    /// </summary>
    public class RapidProductUpdatesDto
    {
        /// <summary>
        /// This is the identifier of the rapid job.
        /// </summary>
        public int JobId { get; set; }

        /// <summary>
        /// This is the rapid product that needs to be updated.
        /// </summary>
        public RapidProduct UpdatedProduct { get; set; }

        /// <summary>
        /// Indicates the status of the rapid product to be updated - Whether it is a new product, updated one or has been deleted.
        /// </summary>
        public RapidProductUpdateType ProductStatus { get; set; }

        /// <summary>
        /// Represents the status of the Rapid Data Processing.
        /// It indicates whether the rapid data processing for a product was successful or encountered errors.
        /// </summary>
        public RapidDataProcessStatus Status { get; set; }
    }
}
