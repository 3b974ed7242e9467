using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services.Interfaces;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Thin service over the rapid job and task DAOs; methods that write several rows wrap them in
    /// one TransactionScope.
    /// </summary>
    public class RapidJobService :  ServiceBase , IRapidJobService
    {
        #region IRapidJobService Members

        /// <summary>
        /// Retrive Data row from RAPID_JOB_TABLE by passing the unique Id
        /// </summary>
        /// <param name="id"> unique id corresponds to table row Id</param>
        /// <returns>returns type of RapidJob</returns>
        public RapidJob GetRapidJob(int id)
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            return dao.GetById(id);
        }

        /// <summary>
        /// Retrive Data row from RAPID_TASK_TABLE by passing the unique Id
        /// </summary>
        /// <param name="id"> unique id corresponds to table row Id</param>
        /// <returns>returns type of RapidTask</returns>
        public RapidTask GetRapidTask(int id)
        {
            var dao = DaoFactory.CreateDao<IRapidTaskDao>();
            return dao.GetById(id);
        }

        /// <summary>
        /// Retrive Max Order of the rapid jobs
        /// </summary>
        /// <returns>returns the max order</returns>
        public int GetRapidJobMaxOrder()
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            return dao.GetRapidJobMaxOrder();
        }

        /// <summary>
        /// This method is used to Retrive Data row from RAPID_JOB_TABLE which are queued
        /// </summary>
        /// <returns>returns type of RapidJobCollection</returns>
        public RapidJobCollection GetQueuedRapidJobs()
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            return dao.GetQueuedRapidJobs();
        }

        /// <summary>
        /// Gets the queued rapid job for production push.
        /// </summary>
        public RapidJob ProcessQueuedRapidJobForProductionPush()
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            return dao.ProcessQueuedRapidJobForProductionPush();
        }

        /// <summary>
        /// Retrive Data row which are queued from RAPID_JOB_TABLE 
        /// </summary>
        /// <returns>returns type of RapidJob</returns>
        public RapidJob GetQueuedRapidJobForReporting()
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            return  dao.GetQueuedRapidJobForReporting();
        }

        /// <summary>
        /// Retrive Rapid Task row which have the particular Rapid Job Id
        /// </summary>
        /// <param name="rapidJobId"> unique id corresponds to table row Id</param>
        /// <returns>returns included rows which are in RAPID_TASK_TABLE, RAPID_TASK_TABLE has FK to RAPID_JOB_TABLE</returns>
        public RapidTaskCollection GetRapidTasksByRapidJobId(int rapidJobId)
        {
            var dao = DaoFactory.CreateDao<IRapidTaskDao>();
            return dao.GetRapidTasksByRapidJobId(rapidJobId);
        }

        /// <summary>
        /// Retrive Rapid Task and count row which have the particular Rapid Job Id
        /// </summary>
        /// <param name="rapidJobId"> unique id corresponds to table row Id</param>
        /// <returns>returns included rows which are in RAPID_TASK_TABLE, RAPID_TASK_TABLE has FK to RAPID_JOB_TABLE</returns>
        public RapidTaskInformationCollection GetRapidTasksAndCountsByRapidJobId(int rapidJobId)
        {
            var rapidTaskInformationCollection = new RapidTaskInformationCollection();
            var rapidTasks = GetRapidTasksByRapidJobId(rapidJobId);
            // Issues one count query per task, so cost grows with the number of tasks on the job.
            foreach (var rapidTask in rapidTasks)
            {
                var rapidTaskInformation = new RapidTaskInformation
                {
                    RapidTask = rapidTask,
                    RapidTaskEffectedRecordCountCollection = GetRapidTaskCountsByRapidTaskId(rapidTask.Id)
                };
                rapidTaskInformationCollection.Add(rapidTaskInformation);
            }
            return rapidTaskInformationCollection;
        }

        /// <summary>
        /// Retrive Rapid Task Counts  row which have the particular Rapid Task Id
        /// </summary>
        /// <param name="rapidTaskId"> unique id corresponds to table row Id</param>
        /// <returns>returns included rows which are in RAPID_TASK_EFFECTED_RECORD_COUNT_TABLE, RAPID_TASK_TABLE has FK to RAPID_TASK_EFFECTED_RECORD_COUNT_TABLE</returns>
        public RapidTaskEffectedRecordCountCollection GetRapidTaskCountsByRapidTaskId(int rapidTaskId)
        {
            var dao = DaoFactory.CreateDao<IRapidTaskEffectedRecordCountDao>();
            return dao.GetRapidTaskCountsByRapidTaskId(rapidTaskId);
        }

        /// <summary>
        /// This method is used to Retrive Data row from RAPID_JOB_TABLE which are queued
        /// </summary>
        /// <returns>returns type of RapidJob</returns>
        public RapidJob GetQueuedRapidCleanUpJob()
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            return dao.GetQueuedRapidCleanUpJob();
        }

       /// <summary>
        /// Retrive Rapid Task row which contains the particular Rapid Job Id and task type
        /// </summary>
        /// <param name="rapidJobId">unique id corresponds to table row Id of rapid job</param>
        /// <param name="taskType">rapid task type</param>
        /// <returns>type of rapid task</returns>
        public RapidTask GetRapidTaskByJobIdAndTaskType(int rapidJobId, RapidTaskType taskType)
        {
            var dao = DaoFactory.CreateDao<IRapidTaskDao>();
            return dao.GetRapidTaskByJobIdAndTaskType(rapidJobId, taskType);
        }

        /// <summary>
        /// Updates the job status and relative tasks.
        /// </summary>
        /// <param name="rapidJob">The rapid job.</param>
        /// <param name="rapidTasks">The rapid tasks.</param>
        public void UpdateRapidJobTaskStatus(RapidJob rapidJob, List<RapidTask> rapidTasks)
        {
            var rapidTaskDao = DaoFactory.CreateDao<IRapidTaskDao>();
            var rapidJobDao = DaoFactory.CreateDao<IRapidJobDao>();
            // Job and task statuses are written together; if any update throws, none are kept.
            using (var scope = new TransactionScope())
            {
                rapidJobDao.UpdateJobStatus(rapidJob.Id, rapidJob.Status);
                foreach (var task in rapidTasks)
                {
                    rapidTaskDao.UpdateTaskStatus(task.Id, task.Status);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Gets the report rapid jobs.
        /// </summary>
        public RapidJobCollection GetReportRapidJobs()
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            return dao.GetReportRapidJobs();
        }

        /// <summary>
        /// Gets the production push rapid jobs.
        /// </summary>
        public RapidJobCollection GetProductionPushRapidJobs()
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            return dao.GetProductionPushRapidJobs();
        }

        /// <summary>
        /// Gets the clean up rapid jobs.
        /// </summary>
        public RapidJobCollection GetCleanUpRapidJobs()
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            return dao.GetCleanUpRapidJobs();
        }

        /// <summary>
        /// Gets the completed rapid jobs.
        /// </summary>
        public RapidJobCollection GetCompletedRapidJobs(int startIndex, int endIndex, int? siteId, int? vendorId, DateTime? fromDate, DateTime? toDate)
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            return dao.GetCompletedRapidJobs(startIndex, endIndex, siteId, vendorId, fromDate, toDate);
        }

        /// <summary>
        /// Saves the rapid job.
        /// </summary>
        /// <param name="rapidJob">The rapid job.</param>
        public void SaveRapidJob(RapidJob rapidJob)
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            dao.Save(rapidJob);
        }

        /// <summary>
        /// Add a new rapid job and new report task for it
        /// </summary>
        /// <param name="rapidJob">The rapid job.</param>
        public void AddNewRapidJobWithTask(RapidJob rapidJob)
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            // Saving first assigns the job id that the report task needs as its foreign key.
            dao.Save(rapidJob);

            // Each new job gets exactly one enabled Reports task in Queue status.
            var reportTask = new RapidTask
            {
                Enabled = true,
                RapidJobId = rapidJob.Id,
                Status = RapidStatus.Queue,
                TaskType = RapidTaskType.Reports
            };

            // Runs outside any transaction here, so a failure leaves the job saved without its
            // task unless the caller supplies an ambient scope.
            this.SaveRapidTask(reportTask);
        }

        /// <summary>
        /// Saves the rapid task.
        /// </summary>
        /// <param name="rapidTask">The rapid task.</param>
        public void SaveRapidTask(RapidTask rapidTask)
        {
            var dao = DaoFactory.CreateDao<IRapidTaskDao>();
            dao.Save(rapidTask);
        }

        /// <summary>
        /// Updates the Job Status.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="status">The status.</param>
        public void UpdateJobStatus(int jobId, RapidStatus status)
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();

            dao.UpdateJobStatus(jobId, status);
        }

        /// <summary>
        /// Updates the Task Status.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="status">The status.</param>
        public void UpdateTaskStatus(int taskId, RapidStatus status)
        {
            var dao = DaoFactory.CreateDao<IRapidTaskDao>();

            dao.UpdateTaskStatus(taskId, status);
        }

        /// <summary>
        /// Has no body; calling it changes nothing.
        /// </summary>
        public void UpdateJobAndTasksStatus(int jobId, RapidStatus status)
        {
        }

        /// <summary>
        /// Unshedule Job by passing Rapid Job Id
        /// </summary>
        /// <param name="jobId"> RapidJob's Id</param>
        /// <returns>return type will be boolean</returns>
        public bool UnsheduleJobAndTasks(int jobId)
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();

            return dao.UnsheduleJobAndTasks(jobId);
        }

        /// <summary>
        /// Reorder the specific Rapid Jobs
        /// </summary>
        /// <param name="jobId"> Rapid job id is used</param>
        /// <param name="priority"> according to this field will reorder the row</param>
        public void ReorderRapidJob(int jobId, int priority)
        {
            var dao = DaoFactory.CreateDao<IRapidJobDao>();
            dao.ReorderRapidJob(jobId, priority);
        }

        /// <summary>
        /// Update a Rapid Job and all of it's related tasks & counts.
        /// </summary>
        public void UpdateRapidJob(RapidJob rapidJob, RapidTaskInformationCollection rapidTaskInformationList)
        {
            var rapidTaskDao = DaoFactory.CreateDao<IRapidTaskDao>();
            var rapidJobDao = DaoFactory.CreateDao<IRapidJobDao>();
            var rapidTaskEffectedRecordCountDao = DaoFactory.CreateDao<IRapidTaskEffectedRecordCountDao>();
            // Job, tasks and their counts are saved as one unit.
            using (var scope = new TransactionScope())
            {
                rapidJobDao.Save(rapidJob);
                foreach (var item in rapidTaskInformationList)
                {
                    rapidTaskDao.Save(item.RapidTask);
                    foreach (var rapidTaskEffectedRecordCount in item.RapidTaskEffectedRecordCountCollection)
                    {
                        // Counts are saved by task id and count type rather than by their own id.
                        rapidTaskEffectedRecordCountDao.SaveByTaskIdAndCountType(rapidTaskEffectedRecordCount);
                    }
                }
                
                scope.Complete();
            }
        }

        /// <summary>
        /// Updates a Rapid Report Task, needed from UI for update report details
        /// </summary>
        public void UpdateRapidReportTask(RapidTaskInformation rapidTaskInformation)
        {
            var rapidTaskDao = DaoFactory.CreateDao<IRapidTaskDao>();
            var rapidTaskEffectedRecordCountDao = DaoFactory.CreateDao<IRapidTaskEffectedRecordCountDao>();
            using (var scope = new TransactionScope())
            {
                // Updates the report task through the report-specific DAO call instead of a full
                // Save.
                rapidTaskDao.UpdateRapidReportTask(rapidTaskInformation.RapidTask);
                foreach (var rapidTaskEffectedRecordCount in rapidTaskInformation.RapidTaskEffectedRecordCountCollection)
                {
                    rapidTaskEffectedRecordCountDao.SaveByTaskIdAndCountType(rapidTaskEffectedRecordCount);
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Updates Rapid Clean Up Job and its clean up task
        /// </summary>
        public void UpdateRapidCleanupJob(RapidJob rapidJob, List<RapidTask> rapidTasks )
        {
            var rapidTaskDao = DaoFactory.CreateDao<IRapidTaskDao>();
            var rapidJobDao = DaoFactory.CreateDao<IRapidJobDao>();
            using (var scope = new TransactionScope())
            {
                rapidJobDao.Save(rapidJob);
                // First throws if no CleanUp task is in the list, which rolls back the job save
                // above.
                rapidTaskDao.UpdateRapidReportTask(rapidTasks.First(t=> t.TaskType == RapidTaskType.CleanUp));
                scope.Complete();
            }
        }

        /// <summary>
        /// True when the DAO reports unfinished jobs for the given vendor.
        /// </summary>
        public bool IsIncompleteRapidJobs(int vendorId) 
        {
            return DaoFactory.CreateDao<IRapidJobDao>().IsIncompleteRapidJobs(vendorId);
        }

        #endregion
    }
}
