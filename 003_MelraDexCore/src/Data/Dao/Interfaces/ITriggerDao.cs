using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data Access Layer that manages records in the Trigger table.
	/// </summary>
	public interface ITriggerDao : IDao<Trigger>
	{
		/// <summary>
		/// Gets the triggers for a task.
		/// </summary>
		/// <param name="taskId">The task id.</param>
		/// <returns>The trigger collection.</returns>
		TriggerCollection GetTriggers (int taskId);

        /// <summary>
        /// Deletes the trigger list.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteTriggerList(int siteId);
	}
}
