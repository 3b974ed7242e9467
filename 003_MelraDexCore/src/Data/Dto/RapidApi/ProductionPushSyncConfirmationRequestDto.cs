namespace MelraDex.Core.Data.Dto.RapidApi
{
    /// <summary>
    /// This is a Data Transfer Object (DTO) for the confirmation request of the production push synchronization.
    /// </summary>
    public class ProductionPushSyncConfirmationRequestDto
    {
        /// <summary>
        /// The unique identifier of the job related to the push confirmation synchronization.
        /// </summary>
        public int JobId { get; set; }
    }
}
