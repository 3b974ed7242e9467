using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface to specify methods on RapidTask types within Rapid system
    /// </summary>
    public interface IRapidTaskDao : IDao<RapidTask>
    {
        /// <summary>
        /// Returns the RapidTasks of a RapidJob
        /// </summary>
        /// <returns>RapidTaskCollection</returns>
        RapidTaskCollection GetRapidTasksByRapidJobId(int rapidJobId);


        /// <summary>
        /// Updates the task status.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="status">The task status.</param>
        void UpdateTaskStatus(int taskId, RapidStatus status);


        /// <summary>
        /// Returns RapidTask
        /// </summary>
        /// <returns>RapidTask</returns>
        RapidTask GetRapidTaskByJobIdAndTaskType(int rapidJobId, RapidTaskType taskType);

        /// <summary>
        /// Takes the whole task entity rather than an id and a status.
        /// </summary>
        void UpdateRapidReportTask(RapidTask rapidTask);
    }
}
