using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface to specify methods on RapidProductUpdateJob types within Rapid system
    /// </summary>
    public interface IRapidProductUpdateJobDao : IDao<RapidProductUpdateJob>
    {
        /// <summary>
        /// Returns the update jobs whose sync has finished.
        /// </summary>
        RapidProductUpdateJobCollection GetSyncCompletedJobs();

        /// <summary>
        /// Fetches the update job that belongs to one rapid job.
        /// </summary>
        RapidProductUpdateJob GetRapidProductUpdateJobByJobId(int jobId);
    }
}
