/*
 * Declares queue, log and product-update operations for rapid jobs. It queries the job queue
 * through a parameter object and reads logs per queue entry. It fetches product updates in batches
 * by job, type and status, then marks them processed. It also deletes completed updates and
 * deleted master data in batches.
 */
using System.Collections.Generic;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services.Interfaces
{
    public interface IRapidService
    {
        RapidJobQueueCollection GetRapidJobQueueCollection(RapidJobQueueQueryParameter parameter);

        RapidLogCollection GetRapidLogsByQueueId(int queueId);

        List<string> GetRapidJobQueueActionList();

        RapidProductUpdateCollection GetRapidProductUpdates(int jobId, RapidProductUpdateType rapidProductUpdateType, RapidDataProcessStatus status, int batchSize);

        void UpdateRapidProductUpdateStatusById(int rapidUpdateId, RapidDataProcessStatus status);

        void SaveRapidProductUpdates(RapidProductUpdates rapidProductUpdates);

        void SaveRapidProductUpdateJob(RapidProductUpdateJob rapidProductUpdateJob);

        RapidProductUpdateJobCollection GetSyncCompletedJobs();

        void DeleteCompletedRapidUpdates(int jobId, RapidProductUpdateType taskType);

        RapidProductUpdateJob GetRapidProductUpdateJobByJobId(int jobId);

        RapidDeletedMasterDataCollection GetRapidDeletedMasterDataBatch(int batchSize);

        /// <summary>
        /// The ids arrive as one string, not a list, so its layout must match what the
        /// implementation splits on.
        /// </summary>
        void DeleteMasterDataBatch(string ids);
    }
}
