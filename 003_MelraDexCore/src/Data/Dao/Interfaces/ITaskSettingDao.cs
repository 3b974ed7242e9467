using MelraDex.Core.Data.Collections.SettingCollections;
using MelraDex.Core.Data.Entities.Settings;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data Access Layer that manages records in the TaskSetting table.
	/// </summary>	
	public interface ITaskSettingDao : IDao<TaskSetting>
	{
		/// <summary>
		/// Gets a collection of settings for a task.
		/// </summary>
		/// <param name="taskId">The task id.</param>
		/// <returns>The setting collection.</returns>
		TaskSettingCollection GetTaskSettings(int taskId);

        /// <summary>
        /// Deletes all settings for the task.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        void DeleteTaskSettingByTaskId(int taskId);


        /// <summary>
        /// Deletes all settings for the site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteTaskSettingBySiteId(int siteId);
	}
}
