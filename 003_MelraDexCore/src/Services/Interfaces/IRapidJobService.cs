/*
 * Declares the operations a rapid job service offers over RapidJob and RapidTask records. It loads
 * and saves single jobs and tasks, adds a job together with its task, and lists jobs by queue
 * state or kind. It changes the status of a job, a task or both, and reorders jobs by priority.
 * Tasks are looked up by their job id, so update calls take either ids or a job paired with its
 * task list.
 */
using System;
using System.Collections.Generic;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services.Interfaces
{
    public interface IRapidJobService
    {
        RapidJob GetRapidJob(int id);

        RapidTask GetRapidTask(int id);

        void SaveRapidJob(RapidJob rapidJob);

        void SaveRapidTask(RapidTask rapidTask);

        void AddNewRapidJobWithTask(RapidJob rapidJob);

        int GetRapidJobMaxOrder();

        RapidJobCollection GetQueuedRapidJobs();

        void UpdateJobStatus(int jobId, RapidStatus status);

        void UpdateTaskStatus(int taskId, RapidStatus status);

        void UpdateJobAndTasksStatus(int jobId, RapidStatus status);

        /// <summary>
        /// Returns a bool, so callers must check the result rather than assume the job and its
        /// tasks were unscheduled.
        /// </summary>
        bool UnsheduleJobAndTasks(int jobId);

        RapidTaskCollection GetRapidTasksByRapidJobId(int rapidJobId);

        RapidTaskInformationCollection GetRapidTasksAndCountsByRapidJobId(int rapidJobId);

        RapidTaskEffectedRecordCountCollection GetRapidTaskCountsByRapidTaskId(int rapidTaskId);

        RapidJob GetQueuedRapidCleanUpJob();

        RapidTask GetRapidTaskByJobIdAndTaskType(int rapidJobId, RapidTaskType taskType);

        void UpdateRapidJobTaskStatus(RapidJob rapidJob, List<RapidTask> rapidTasks);

        RapidJobCollection GetReportRapidJobs();

        RapidJobCollection GetProductionPushRapidJobs();

        RapidJobCollection GetCleanUpRapidJobs();

        /// <summary>
        /// startIndex and endIndex bound one page of results, and the nullable site, vendor and
        /// date filters let a caller leave any of them out.
        /// </summary>
        RapidJobCollection GetCompletedRapidJobs(int startIndex, int endIndex, int? siteId, int? vendorId, DateTime? fromDate, DateTime? toDate);

        void ReorderRapidJob(int jobId, int priority);

        void UpdateRapidJob(RapidJob rapidJob, RapidTaskInformationCollection rapidTaskInformationList);

        void UpdateRapidReportTask(Data.CompositeEntities.RapidTaskInformation rapidTask);

        void UpdateRapidCleanupJob(RapidJob rapidJob, List<RapidTask> rapidTasks);

        bool IsIncompleteRapidJobs(int vendorId);
    }
}
