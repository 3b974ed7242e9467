using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data Access Layer that manages records in the Task table.
	/// </summary>
	public interface ITaskDao : IDao<Task>
	{
        /// <summary>
        /// Gets a collection of tasks.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="taskType">The queryType of task.</param>
        /// <param name="taskStatus">The status of task.</param>
        /// <param name="taskName">The task name.</param>
        /// <returns>A collection of tasks.</returns>
        TaskCollection GetTasks(int? siteId, int startIndex, int endIndex, TaskType? taskType, TaskStatusCode? taskStatus, string taskName);

        /// <summary>
        /// Gets a collection of tasks.
        /// </summary>
        /// <param name="taskTypes">The task types.</param>
        /// <returns>A collection of tasks.</returns>
        TaskCollection GetTasks(TaskTypeCollection taskTypes);

        /// <summary>
        /// Gets a collection of tasks.
        /// </summary>
        /// <param name="taskTypes">The task types.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns>A collection of tasks.</returns>
        TaskCollection GetTasks(TaskTypeCollection taskTypes, int startIndex, int endIndex);

        /// <summary>
        /// Deletes the tasks attached to a site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteTasksBySiteId(int siteId);
	}
}
