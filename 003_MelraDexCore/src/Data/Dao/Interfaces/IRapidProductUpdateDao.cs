using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface to specify methods on RapidProductUpdates types within Rapid system
    /// </summary>
    public interface IRapidProductUpdateDao : IDao<RapidProductUpdates>
    {
        /// <summary>
        /// Returns RapidProductUpdates
        /// </summary>
        /// <param name="jobId">Specifies job to retrieve updates for</param>
        /// <returns>RapidProductUpdateCollection</returns>
        RapidProductUpdateCollection GetRapidProductUpdates(int jobId, RapidProductUpdateType rapidProductUpdateType, RapidDataProcessStatus status, int batchSize);

        /// <summary>
        /// Updates the status of rapid product updates.
        /// </summary>
        /// <param name="rapidUpdateId">The rapid update id.</param>
        /// <param name="status">The status.</param>
        void UpdateRapidProductUpdateStatusById(int rapidUpdateId, RapidDataProcessStatus status);

		/// <summary>
		/// This method should be only called after a successful rapid job production push.  It deletes the completed rapid updates.
		/// </summary>
		void DeleteCompletedRapidUpdates(int jobId, RapidProductUpdateType taskType);
    }
}
