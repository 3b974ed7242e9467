using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Site-level handling of the scheduler's tasks (tasks, their settings, history and triggers).
    /// </summary>
    public class TaskService : ServiceBase
    {
        /// <summary>
        /// Deletes the scheduled tasks of the site with everything that refers to them: trigger
        /// settings and task history first, then triggers and task settings, and the tasks last.
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void ResetTasks(int siteId)
        {
            DaoFactory.CreateDao<ITriggerSettingDao>().DeleteTriggerSettingList(siteId);
            DaoFactory.CreateDao<ITaskHistoryDao>().DeleteTaskHistoryBySiteId(siteId);
            DaoFactory.CreateDao<ITriggerDao>().DeleteTriggerList(siteId);
            DaoFactory.CreateDao<ITaskSettingDao>().DeleteTaskSettingBySiteId(siteId);
            DaoFactory.CreateDao<ITaskDao>().DeleteTasksBySiteId(siteId);
        }
    }
}
