using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface to specify methods on RapidJob types within Rapid system
    /// </summary>
    public interface IRapidJobDao : IDao<RapidJob>
    {
        /// <summary>
        /// Returns the maximum order of the RapidJobs
        /// </summary>
        /// <returns>int</returns>
        int GetRapidJobMaxOrder();

        /// <summary>
        /// Returns RapidJob of pending status
        /// </summary>
        /// <returns>RapidJobCollection</returns>
        RapidJobCollection GetQueuedRapidJobs();

        /// <summary>
        /// Returns Report RapidJob of pending status
        /// </summary>
        /// <returns>RapidJobCollection</returns>
        RapidJobCollection GetReportRapidJobs();

        /// <summary>
        /// Returns ProductionPush RapidJob of pending status.
        /// </summary>
        /// <returns></returns>
        RapidJobCollection GetProductionPushRapidJobs();

        /// <summary>
        /// Returns Clean up RapidJob
        /// </summary>
        /// <returns></returns>
        RapidJobCollection GetCleanUpRapidJobs();

        /// <summary>
        /// Returns Completed RapidJob
        /// </summary>
        /// <returns>RapidJobCollection</returns>
        RapidJobCollection GetCompletedRapidJobs(int startIndex, int endIndex,int? siteId, int? vendorId, DateTime? fromDate, DateTime? toDate);

        /// <summary>
        /// Updates the Rapid job status.
        /// </summary>
        /// <param name="jobId">The rapid job id.</param>
        /// <param name="status">The job status.</param>
        void UpdateJobStatus(int jobId, RapidStatus status);

        /// <summary>
        /// Returns a new rapid job for production push from the list of queued rapid job. This applies a top most available rapid job for production push with a row lock mechanism.
        /// </summary>
        /// <remarks>This applies a top most available rapid job for production push with a row lock mechanism.
        /// This makes sure that more than one thread running with the same process will get separate rapid job to process.</remarks>
        /// <returns></returns>
        RapidJob ProcessQueuedRapidJobForProductionPush();

        /// <summary>
        /// Returns a new rapid job for reporting from the list of queued rapid job. 
        /// This applies a top most available rapid job for reporting with a row lock mechanism.
        /// </summary>        
        /// <returns>RapidJob</returns>
        RapidJob GetQueuedRapidJobForReporting();


        /// <summary>
        /// Get the next Rapid Clean up Job to process.
        /// </summary>
        /// <returns></returns>
        RapidJob GetQueuedRapidCleanUpJob();

        /// <summary>
        /// Reorder RapidJob
        /// </summary>
        /// <param name="jobId">Rapid Job Id</param>
        /// <param name="priority">RapidJob priority</param>
        void ReorderRapidJob(int jobId, int priority);

        /// <summary>
        /// Reports whether the vendor has any jobs that are not yet complete.
        /// </summary>
        bool IsIncompleteRapidJobs(int vendorId);

        /// <summary>
        /// Returns a bool instead of throwing, so callers can tell whether the job was unscheduled.
        /// </summary>
        bool UnsheduleJobAndTasks(int jobId);
    }
}
