/*
 * Declares the scheduler's storage contract for tasks, the triggers attached to a task, settings
 * for each, and task history rows. Callers look up a task, its triggers and settings by id, report
 * progress through UpdateTaskInformation, and clean up by entity, by id, by site or by record
 * count. The interface itself imposes no call order; each member either returns an entity or
 * collection or returns nothing.
 */
using System;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.SettingCollections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Settings;

namespace MelraDex.Core.Services
{
    public interface ISchedulerService
    {
        void DeleteTaskHistory(TaskHistory history);
        void DeleteTrigger(int triggerId);
        void DeleteTriggerSetting(TriggerSetting setting);

        Task GetTask(int taskId);
        /// <summary>
        /// Both filters are int? and may be passed as null; paging is by size and currentPage, a
        /// different parameter name from the pageIndex used by GetTaskList.
        /// </summary>
        TaskHistoryCollection GetTaskHistory(int? taskId, int? triggerId, int pageSize, int currentPage);
        TaskHistoryCollection GetTaskHistoryByTriggerId(int triggerId);
        /// <summary>
        /// Unlike the paged lookups, this one takes a startIndex and endIndex range together with a
        /// collection of task types.
        /// </summary>
        TaskInformationCollection GetTaskInformation(TaskTypeCollection taskTypes, int startIndex, int endIndex);
        /// <summary>
        /// siteId, taskType and taskStatus are nullable and taskName is a reference type, so every
        /// filter except the paging pair can be passed as null.
        /// </summary>
        TaskCollection GetTaskList(int? siteId, int pageSize, int pageIndex, TaskType? taskType, TaskStatusCode? taskStatus, string taskName);
        TaskSettingCollection GetTaskSettings(int taskId);

        Trigger GetTriggerById(int triggerId);
        TriggerCollection GetTriggersByTaskId(int taskId);
        TriggerSettingCollection GetTriggerSettingCollection(int triggerId);

        void ResetTask(int taskId);

        void SaveTask(Task task);
        void SaveTrigger(Trigger trigger);

        /// <summary>
        /// Takes the status both as free text and as a TaskStatusCode, together with the task and
        /// trigger ids and the start time, so a single call carries everything a run reports.
        /// </summary>
        void UpdateTaskInformation(int taskId, int triggerId, string status, string internalException, DateTime taskStartTime, TaskStatusCode statusCode);
        void UpdateTaskSettings(TaskSettingCollection taskSettingCollection);
        void UpdateTriggerSettings(TriggerSettingCollection triggerSettingCollection);
        TaskSetting GetTaskSetting(int taskSettingId);
        void SaveTaskSetting(TaskSetting taskSetting);
        void DeleteTask(int taskId);
        void DeleteTriggerSettingList(int siteId);
        void DeleteTriggerList(int siteId);
        void DeleteTasks(int siteId);
        void DeleteTaskHistoryBySiteId(int siteId);
        void DeleteTaskSettingsBySiteId(int siteId);
        /// <summary>
        /// This lookup and GetLastSuccessfullyExecutedItemFromHistory below have near-identical
        /// signatures; the latter also takes a nullable siteId.
        /// </summary>
        TaskHistory GetLastSuccessfullyExecutedTaskHistory(int taskId);
        /// <summary>
        /// Takes a count rather than an id or a site, the only delete in this interface scoped that
        /// way.
        /// </summary>
        void DeleteTaskHistoryByRecordCount(int recordCount);
        TaskHistory GetLastSuccessfullyExecutedItemFromHistory(int taskId, int? siteId);
    }
}
