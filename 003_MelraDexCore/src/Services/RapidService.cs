/*
 * Forwards rapid job queue, log, product update, update job and deleted master data requests to
 * data-access objects obtained from DaoFactory, returning their results unchanged. The service
 * adds no checks, caching or transactions of its own, so nulls, empty collections and exceptions
 * come straight from the DAO. Each method asks for its DAO at call time, and no state is shared
 * between calls.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services.Interfaces;


namespace MelraDex.Core.Services
{
    /// <summary>
    /// Holds no fields; every member is a one-line delegation, so changing behaviour means changing
    /// the matching DAO.
    /// </summary>
    public class RapidService : ServiceBase, IRapidService
    {
        public RapidJobQueueCollection GetRapidJobQueueCollection(RapidJobQueueQueryParameter parameter)
        {
            return DaoFactory.CreateDao<IRapidJobQueueDao>().GetRapidJobQueueCollection(parameter);
        }

        public RapidLogCollection GetRapidLogsByQueueId(int queueId)
        {
            return DaoFactory.CreateDao<IRapidLogDao>().GetByQueueId(queueId);
        }

        public List<string> GetRapidJobQueueActionList()
        {
            return DaoFactory.CreateDao<IRapidJobQueueDao>().GetRapidJobQueueActionList();
        }

        /// <summary>
        /// All four arguments, including batchSize, are passed through untouched; any limit or
        /// filtering rule lives in the DAO query.
        /// </summary>
        public RapidProductUpdateCollection GetRapidProductUpdates(int jobId, RapidProductUpdateType rapidProductUpdateType, RapidDataProcessStatus status, int batchSize)
        {
            return DaoFactory.CreateDao<IRapidProductUpdateDao>().GetRapidProductUpdates(jobId, rapidProductUpdateType, status, batchSize);
        }

        /// <summary>
        /// Only the status of the single row with rapidUpdateId is written; other fields are left
        /// to SaveRapidProductUpdates.
        /// </summary>
        public void UpdateRapidProductUpdateStatusById(int rapidUpdateId, RapidDataProcessStatus status)
        { 
            DaoFactory.CreateDao<IRapidProductUpdateDao>().UpdateRapidProductUpdateStatusById(rapidUpdateId,status);
        }

        public void SaveRapidProductUpdates(RapidProductUpdates rapidProductUpdates)
        {
            DaoFactory.CreateDao<IRapidProductUpdateDao>().Save(rapidProductUpdates);
        }

        public void SaveRapidProductUpdateJob(RapidProductUpdateJob rapidProductUpdateJob)
        {
            DaoFactory.CreateDao<IRapidProductUpdateJobDao>().Save(rapidProductUpdateJob);
        }

        public RapidProductUpdateJobCollection GetSyncCompletedJobs()
        {
            return DaoFactory.CreateDao<IRapidProductUpdateJobDao>().GetSyncCompletedJobs();
        }

        /// <summary>
        /// taskType is the same RapidProductUpdateType used when reading updates, so the delete is
        /// scoped to one job and one update type.
        /// </summary>
        public void DeleteCompletedRapidUpdates(int jobId, RapidProductUpdateType taskType)
        {
            DaoFactory.CreateDao<IRapidProductUpdateDao>().DeleteCompletedRapidUpdates(jobId, taskType);
        }

        public RapidProductUpdateJob GetRapidProductUpdateJobByJobId(int jobId)
        {
            return DaoFactory.CreateDao<IRapidProductUpdateJobDao>().GetRapidProductUpdateJobByJobId(jobId);
        }

        /// <summary>
        /// The batch size goes directly to the DAO.
        /// </summary>
        public RapidDeletedMasterDataCollection GetRapidDeletedMasterDataBatch(int batchSize)
        {
            return DaoFactory.CreateDao<IRapidDeletedMasterDataDao>().GetRapidDeletedMasterDataBatch(batchSize);
        }

        public void DeleteMasterDataBatch(string ids)
        {
            DaoFactory.CreateDao<IRapidDeletedMasterDataDao>().GetRapidDeletedMasterDataBatch(ids);
        }
    }
}
