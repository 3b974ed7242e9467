using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the TaskHistory table.
    /// </summary>
    public interface ITaskHistoryDao : IDao<TaskHistory>
    {
        /// <summary>
        /// Gets the task history.
        /// </summary>
        TaskHistoryCollection GetTaskHistory(int? taskId, int? triggerId, int pageSize, int currentPage);


        /// <summary>
        /// Gets the task history by trigger id.
        /// </summary>
        /// <param name="triggerId">The trigger id.</param>
        /// <returns></returns>
        TaskHistoryCollection GetTaskHistoryByTriggerId(int triggerId);

        /// <summary>
        /// Deletes the task history by task id.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        void DeleteTaskHistoryByTaskId(int taskId);

        /// <summary>
        /// Deletes the task history by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteTaskHistoryBySiteId(int siteId);

        /// <summary>
        /// Gets the last successfully executed task history.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <returns></returns>
        TaskHistory GetLastSuccessfullyExecutedTaskHistory(int taskId);

        /// <summary>
        /// Deletes the task history by task id record count.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="recordCount">The record count.</param>
        void DeleteTaskHistoryByTaskIdRecordCount(int taskId, int recordCount);

        /// <summary>
        /// Gets the last successfully executed item from history.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="siteId">The site id</param>
        /// <returns></returns>
        TaskHistory GetLastSuccessfullyExecutedItemFromHistory(int taskId, int? siteId);

        /// <summary>
        /// Gets the last executed item from history.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="siteId">The site id</param>
        /// <returns></returns>
        TaskHistory GetLastExecutedItemFromHistory(int taskId, int? siteId);
    }
}
