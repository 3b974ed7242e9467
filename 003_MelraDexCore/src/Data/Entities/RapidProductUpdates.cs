/*
 * Holds one product as a ProductJson string, with its integer job id, update type and processing
 * status.
 */
namespace MelraDex.Core.Data.Entities
{
    public class RapidProductUpdates : EntityBase
    {
        public string ProductJson { get; set; }
        public int JobId { get; set; }
        public RapidProductUpdateType ProductUpdateType { get; set; }
        public RapidDataProcessStatus Status { get; set; }
    }
}
