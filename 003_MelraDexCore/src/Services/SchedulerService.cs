namespace MelraDex.Core.Services {
    using System;
    using System.Transactions;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Collections.SettingCollections;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Settings;

    /// <summary>
    /// Service over the scheduler tables: tasks own task settings, triggers and history, and
    /// triggers own trigger settings and history. Deletes remove children before parents so no row
    /// is left pointing at a removed owner.
    /// </summary>
    public class SchedulerService : ServiceBase, ISchedulerService {
        /// <summary>
        /// Gets Task Information
        /// </summary>
        /// <param name="taskTypes">Task type to get </param>
        /// <returns>TaskInformationCollection</returns>
        public TaskInformationCollection GetTaskInformation(TaskTypeCollection taskTypes, int startIndex, int endIndex) {
            TaskInformationCollection taskInformations = new TaskInformationCollection();
            ITaskDao taskDao = DaoFactory.CreateDao<ITaskDao>();
            ITriggerDao triggerDao = DaoFactory.CreateDao<ITriggerDao>();
            ITaskSettingDao taskSettingDao = DaoFactory.CreateDao<ITaskSettingDao>();
            ITriggerSettingDao triggerSettingDao = DaoFactory.CreateDao<ITriggerSettingDao>();
            // Each task costs one settings query plus one query per trigger, so the number of
            // queries grows with the range requested.
            foreach (Task task in taskDao.GetTasks(taskTypes, startIndex, endIndex)) {
                TaskInformation taskInformation = new TaskInformation();
                taskInformation.Task = task;
                taskInformation.TaskSettings.AddRange(taskSettingDao.GetTaskSettings(task.Id));
                foreach (Trigger trigger in triggerDao.GetTriggers(task.Id)) {
                    TriggerInformation triggerInformation = new TriggerInformation();
                    triggerInformation.Trigger = trigger;
                    triggerInformation.TriggerSettings.AddRange(triggerSettingDao.GetTriggerSettings(trigger.Id));
                    taskInformation.TriggerInformation.Add(triggerInformation);
                }
                taskInformations.Add(taskInformation);
            }
            return taskInformations;
        }

        /// <summary>
        /// Gets Task Information
        /// </summary>
        /// <param name="taskType">Task Type to filter the tasks </param>
        /// <param name="siteId">siteId to filter the Task </param>
        /// <returns>TaskInformation</returns>
        public TaskInformation GetTaskInformationForSiteAndType(TaskType taskType, int? siteId) {
            TaskInformation taskInformation = null;
            ITaskDao taskDao = DaoFactory.CreateDao<ITaskDao>();
            ITriggerDao triggerDao = DaoFactory.CreateDao<ITriggerDao>();
            ITaskSettingDao taskSettingDao = DaoFactory.CreateDao<ITaskSettingDao>();
            ITriggerSettingDao triggerSettingDao = DaoFactory.CreateDao<ITriggerSettingDao>();

            var taskTypes = new TaskTypeCollection();
            taskTypes.Add(taskType);
            var tasks = taskDao.GetTasks(taskTypes);
            // If several tasks of this type match the site, the last match wins. A null siteId
            // matches only tasks with no site, and no match returns null.
            foreach (Task task in tasks) {
                if (task.SiteId == siteId) {
                    taskInformation = new TaskInformation();
                    taskInformation.Task = task;
                    taskInformation.TaskSettings.AddRange(taskSettingDao.GetTaskSettings(task.Id));
                    foreach (Trigger trigger in triggerDao.GetTriggers(task.Id)) {
                        TriggerInformation triggerInformation = new TriggerInformation();
                        triggerInformation.Trigger = trigger;
                        triggerInformation.TriggerSettings.AddRange(triggerSettingDao.GetTriggerSettings(trigger.Id));
                        taskInformation.TriggerInformation.Add(triggerInformation);
                    }
                }
            }
            return taskInformation;
        }

        /// <summary>
        /// Get The TaskSetting List
        /// </summary>
        /// <param name="taskId">The TaskId</param>
        /// <returns>Returns the List of Task Settings</returns>
        public TaskSettingCollection GetTaskSettings(int taskId) {
            return  DaoFactory.CreateDao<ITaskSettingDao>().GetTaskSettings(taskId);
        }

        /// <summary>
        /// Updates the Task information in task and task history
        /// </summary>
        /// <param name="taskId">The TaskId</param>
        /// <param name="triggerId">triggerId of Task</param>
        /// <param name="status">Task status</param>
        /// <param name="internalException">Exception</param>
        /// <param name="taskStartTime">Start time of the Execution</param>
        /// <param name="statusCode">Task status code </param>
        public void UpdateTaskInformation(int taskId, int triggerId, string status, string internalException, DateTime taskStartTime, TaskStatusCode statusCode) {
            // Update task
            ITaskDao taskDao = DaoFactory.CreateDao<ITaskDao>();
            // Run time and status are written to the task row first, then a separate history row
            // records this run. The two saves are not wrapped in a transaction.
            Task task = taskDao.GetById(taskId);
            task.LastRunTime = taskStartTime;
            task.Status = status;
            taskDao.Save(task);

            // Update history
            ITaskHistoryDao taskHistoryDao = DaoFactory.CreateDao<ITaskHistoryDao>();
            TaskHistory taskHistory = new TaskHistory();
            taskHistory.TaskId = taskId;
            taskHistory.TriggerId = triggerId;
            taskHistory.Status = status;
            taskHistory.StatusMessage = internalException;
            taskHistory.StartTime = taskStartTime;
            // The end time is taken when the history row is built, so the recorded duration
            // includes the task save above.
            taskHistory.EndTime = DateTime.Now;
            // New history rows are always written as enabled.
            taskHistory.Enabled = true;
            taskHistory.StatusCode = statusCode;
            taskHistoryDao.Save(taskHistory);
        }

        /// <summary>
        /// Get Task Collection
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <param name="pageSize">Size of the page</param>
        /// <param name="pageIndex">Page Index</param>
        /// <param name="taskType">task type to filter</param>
        /// <param name="taskStatus">task status to filter</param>
        /// <param name="taskName">task name to filter</param>
        /// <returns>TaskCollection</returns>
        public TaskCollection GetTaskList(int? siteId, int pageSize, int pageIndex, TaskType? taskType, TaskStatusCode? taskStatus, string taskName) {
            TaskCollection taskCollection = new TaskCollection();
            // A page index of zero or less returns an empty collection without querying.
            if (pageIndex > 0) {
                // Calculate the start and end indexes
                int startindex = ((pageIndex - 1) * pageSize) + 1;
                // The indexes are 1-based and inclusive. For example, a page size of 20 and page
                // index 3 give rows 41 to 60.
                int endindex = (startindex + pageSize) - 1;

                taskCollection = DaoFactory.CreateDao<ITaskDao>().GetTasks(siteId, startindex, endindex, taskType, taskStatus, taskName);
            }
            return taskCollection;

        }

        /// <summary>
        /// Get Trigger Collection
        /// </summary>
        /// <param name="taskId">Task Id</param>
        /// <returns>TriggerCollection</returns>
        public TriggerCollection GetTriggersByTaskId(int taskId) {
            return DaoFactory.CreateDao<ITriggerDao>().GetTriggers(taskId);

        }

        /// <summary>
        /// Get TriggerSettingCollection
        /// </summary>
        /// <param name="triggerId">Trigger Id</param>
        /// <returns>TriggerSettingCollection</returns>
        public TriggerSettingCollection GetTriggerSettingCollection(int triggerId) {
            return DaoFactory.CreateDao<ITriggerSettingDao>().GetTriggerSettings(triggerId);
        }

        /// <summary>
        /// Update TriggerSettings
        /// </summary>
        /// <param name="triggerSettingCollection">TriggerSettingCollection</param>
        public void UpdateTriggerSettings(TriggerSettingCollection triggerSettingCollection) {
            ITriggerSettingDao triggerSettingDao = DaoFactory.CreateDao<ITriggerSettingDao>();
            foreach (TriggerSetting triggerSetting in triggerSettingCollection) {
                triggerSettingDao.Save(triggerSetting);
            }
        }

        /// <summary>
        /// Get Task HistoryCollection
        /// </summary>
        /// <param name="taskId">Task Id</param>  
        /// <param name="triggerId">Trigger Id</param>     
        /// <param name="pageSize">Page Size</param>     
        /// <param name="currentPage">Current page</param> 
        /// <returns>Task History Collection</returns>
        public TaskHistoryCollection GetTaskHistory(int? taskId, int? triggerId, int pageSize, int currentPage) {
            return DaoFactory.CreateDao<ITaskHistoryDao>().GetTaskHistory(taskId, triggerId, pageSize, currentPage);
        }

        /// <summary>
        /// Get Trigger
        /// </summary>
        /// <param name="triggerId">The ID of trigger</param>        
        /// <returns>The  trigger</returns>
        public Trigger GetTriggerById(int triggerId) {
            return DaoFactory.CreateDao<ITriggerDao>().GetById(triggerId);
        }

        /// <summary>
        /// Save trigger 
        /// </summary>
        /// <param name="trigger">Trigger to save</param>        
        public void SaveTrigger(Trigger trigger) {
            DaoFactory.CreateDao<ITriggerDao>().Save(trigger);
        }

        /// <summary>
        /// Delete Trigger along with triggersettings and task history
        /// </summary>
        /// <param name="triggerId">TriggerId</param>
        public void DeleteTrigger(int triggerId) {
            // Settings, history and the trigger row commit together or not at all. When called
            // from DeleteTask, this scope joins the caller's transaction.
            using (TransactionScope updateScope = new TransactionScope()) {
                // Delete Trigger Settings
                TriggerSettingCollection triggerSettingCollection = GetTriggerSettingCollection(triggerId);
                foreach (TriggerSetting setting in triggerSettingCollection) {
                    DeleteTriggerSetting(setting);
                }

                // Delete Task history related to the trigger
                TaskHistoryCollection taskHistoryCollection = GetTaskHistoryByTriggerId(triggerId);
                foreach (TaskHistory taskHistory in taskHistoryCollection) {
                    DeleteTaskHistory(taskHistory);
                }

                // Delete Trigger
                DaoFactory.CreateDao<ITriggerDao>().DeleteById(triggerId);
                // Without Complete, disposing the scope rolls back every delete made inside it.
                updateScope.Complete();
            }
        }

        /// <summary>
        /// Get TaskHistoryCollection by TriggerId
        /// </summary>
        /// <param name="triggerId">TriggerId</param>
        /// <returns>Task History Collection</returns>
        public TaskHistoryCollection GetTaskHistoryByTriggerId(int triggerId) {
            return DaoFactory.CreateDao<ITaskHistoryDao>().GetTaskHistoryByTriggerId(triggerId);
        }

        /// <summary>
        /// Delete TriggerSetting
        /// </summary>
        /// <param name="setting">TriggerSetting</param>
        public void DeleteTriggerSetting(TriggerSetting setting) {
            DaoFactory.CreateDao<ITriggerSettingDao>().Delete(setting);
        }

        /// <summary>
        /// Delete Task,triggers and settings related to the task
        /// </summary>
        /// <param name="taskId">TaskId</param>
        public void DeleteTask(int taskId) {
            ITaskDao taskDao = DaoFactory.CreateDao<ITaskDao>();
            ITaskSettingDao taskSettingDao = DaoFactory.CreateDao<ITaskSettingDao>();
            ITaskHistoryDao taskHistoryDao = DaoFactory.CreateDao<ITaskHistoryDao>();
            TriggerCollection triggers = DaoFactory.CreateDao<ITriggerDao>().GetTriggers(taskId);

            // The triggers are read before the scope opens. Each DeleteTrigger call opens its own
            // scope, which joins this ambient transaction, so a failure anywhere undoes the whole
            // task delete.
            using (TransactionScope deleteScope = new TransactionScope()) {
                foreach (Trigger trigger in triggers) {
                    DeleteTrigger(trigger.Id);
                }
                // Trigger-bound history is already gone. This removes the remaining history rows
                // of the task before the task itself.
                taskHistoryDao.DeleteTaskHistoryByTaskId(taskId);
                taskSettingDao.DeleteTaskSettingByTaskId(taskId);
                taskDao.DeleteById(taskId);
                deleteScope.Complete();
            }
        }

        /// <summary>
        /// Delete TaskHistory
        /// </summary>
        /// <param name="history">TaskHistory</param>
        public void DeleteTaskHistory(TaskHistory history) {
            DaoFactory.CreateDao<ITaskHistoryDao>().Delete(history);
        }

        /// <summary>
        /// Reset the status and run time of task
        /// </summary>
        /// <param name="taskId">TaskId</param>
        public void ResetTask(int taskId) {
            // Clears the last run time and sets an empty status, which are the values a task has
            // before any run.
            Task task = GetTask(taskId);
            task.LastRunTime = null;
            task.Status = String.Empty;
            SaveTask(task);
        }

        /// <summary>
        /// Get the Task object with the taskId
        /// </summary>
        /// <param name="taskId">taskId</param>
        /// <returns>Task</returns>
        public Task GetTask(int taskId) {
            return DaoFactory.CreateDao<ITaskDao>().GetById(taskId);
        }

        /// <summary>
        /// Save Task
        /// </summary>
        /// <param name="task">Task</param>
        public void SaveTask(Task task) {
            DaoFactory.CreateDao<ITaskDao>().Save(task);
        }

        /// <summary>
        /// Update TaskSettings
        /// </summary>
        /// <param name="taskSettingCollection">TaskSettingCollection</param>
        public void UpdateTaskSettings(TaskSettingCollection taskSettingCollection) {
            foreach (TaskSetting setting in taskSettingCollection) {
                SaveTaskSetting(setting);
            }
        }

        /// <summary>
        /// Save TaskSetting
        /// </summary>
        /// <param name="taskSetting">TaskSetting</param>
        public void SaveTaskSetting(TaskSetting taskSetting) {
            DaoFactory.CreateDao<ITaskSettingDao>().Save(taskSetting);
        }

        /// <summary>
        /// Save TaskInformation
        /// </summary>
        /// <param name="taskInformation">TaskInformation</param>
        public void SaveTaskInformation(TaskInformation taskInformation) {
            // The task, its settings, its triggers and their settings are written as one unit.
            using (TransactionScope updateScope = new TransactionScope()) {
                // Save Task
                SaveTask(taskInformation.Task);

                //Save TaskSettings
                ITaskSettingDao taskSettingDao = DaoFactory.CreateDao<ITaskSettingDao>();
                foreach (TaskSetting taskSetting in taskInformation.TaskSettings) {
                    // Each setting is re-pointed at the saved task, so settings carried over from
                    // another task are moved to this one.
                    taskSetting.TaskId = taskInformation.Task.Id;
                    taskSettingDao.Save(taskSetting);
                }

                // Save Trigger
                ITriggerSettingDao triggerSettingDao = DaoFactory.CreateDao<ITriggerSettingDao>();
                foreach (TriggerInformation triggerInformation in taskInformation.TriggerInformation) {
                    triggerInformation.Trigger.TaskId = taskInformation.Task.Id;
                    // The trigger is saved before its settings so the settings can take its Id.
                    SaveTrigger(triggerInformation.Trigger);
                    // Save TriggerSetting
                    foreach (TriggerSetting setting in triggerInformation.TriggerSettings) {
                        // The trigger Id is copied after the save, so a new trigger's settings get
                        // the Id assigned by the save.
                        setting.TriggerId = triggerInformation.Trigger.Id;
                        triggerSettingDao.Save(setting);
                    }
                }
                updateScope.Complete();
            }
        }

        /// <summary>
        /// Get Task Setting
        /// </summary>
        /// <param name="taskSettingId">the id of the task setting</param>
        /// <returns>Task Setting</returns>
        public TaskSetting GetTaskSetting(int taskSettingId) {
            return DaoFactory.CreateDao<ITaskSettingDao>().GetById(taskSettingId);
        }

        /// <summary>
        /// Gets the Schedule corresponding to the scheduleId
        /// </summary>
        /// <param name="scheduleId">schedule Id</param>
        public Schedule GetSchedule(int scheduleId) {
            return DaoFactory.CreateDao<IScheduleDao>().GetById(scheduleId);
        }

        /// <summary>
        /// Gets the Onetime Schedule corresponding to the scheduleId
        /// </summary>
        /// <param name="scheduleId">schedule Id</param>
        public OnetimeSchedule GetOnetimeSchedule(int scheduleId) {
            return DaoFactory.CreateDao<IOnetimeScheduleDao>().GetOnetimeSchedule(scheduleId);
        }

        /// <summary>
        /// Gets the Daily schedule corresponding to the scheduleId
        /// </summary>
        /// <param name="scheduleId">schedule Id</param>
        public DailySchedule GetDailySchedule(int scheduleId) {
            return DaoFactory.CreateDao<IDailyScheduleDao>().GetDailySchedule(scheduleId);
        }

        /// <summary>
        /// Gets the weekly schedule for the corresponding scheduleId.
        /// </summary>
        /// <param name="scheduleId">scheduleId.</param>
        /// <returns>WeeklySchedule</returns>
        public WeeklySchedule GetWeeklySchedule(int scheduleId) {
            return DaoFactory.CreateDao<IWeeklyScheduleDao>().GetWeeklySchedule(scheduleId);
        }

        /// <summary>
        /// Gets the monthly schedule for the corresponding scheduleId.
        /// </summary>
        /// <param name="scheduleId">scheduleId.</param>
        /// <returns>MonthlySchedule</returns>
        public MonthlySchedule GetMonthlySchedule(int scheduleId) {
            return DaoFactory.CreateDao<IMonthlyScheduleDao>().GetMonthlySchedule(scheduleId);
        }

        /// <summary>
        /// Delete trigger setting by site id
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteTriggerSettingList(int siteId) {
            DaoFactory.CreateDao<ITriggerSettingDao>().DeleteTriggerSettingList(siteId);
        }

        /// <summary>
        /// Delete trigger by site id
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteTriggerList(int siteId) {
            DaoFactory.CreateDao<ITriggerDao>().DeleteTriggerList(siteId);
        }

        /// <summary>
        /// Delete Tasks by site id
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteTasks(int siteId) {
            DaoFactory.CreateDao<ITaskDao>().DeleteTasksBySiteId(siteId);
        }

        /// <summary>
        /// Delete TaskHistory By site id
        /// </summary>
        /// <param name="siteId">site Id</param>
        public void DeleteTaskHistoryBySiteId(int siteId) {
            DaoFactory.CreateDao<ITaskHistoryDao>().DeleteTaskHistoryBySiteId(siteId);
        }

        /// <summary>
        /// Delete TaskSetting by Site id
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteTaskSettingsBySiteId(int siteId) {
            DaoFactory.CreateDao<ITaskSettingDao>().DeleteTaskSettingBySiteId(siteId);
        }

        /// <summary>
        /// Get the last successfully executed task 
        /// </summary>
        /// <param name="taskId">taskId of the task</param>
        /// <returns>TaskHistory</returns>
        public TaskHistory GetLastSuccessfullyExecutedTaskHistory(int taskId) {
            return DaoFactory.CreateDao<ITaskHistoryDao>().GetLastSuccessfullyExecutedTaskHistory(taskId);
        }

        ///<inheritdoc />
        /// <param name="recordCount">Record count</param>
        public void DeleteTaskHistoryByRecordCount(int recordCount) {
            TaskCollection allTasks = new TaskCollection();
            TaskCollection tasks = new TaskCollection();
            ITaskDao taskDao = DaoFactory.CreateDao<ITaskDao>();
            ITaskHistoryDao taskHistoryDao = DaoFactory.CreateDao<ITaskHistoryDao>();
            int perQueryRecordCount = 500;
            int startIndex = 1;
            // Reads all tasks in windows of up to 501 rows before deleting anything. The loop ends
            // only when a window comes back empty, so the list is fully gathered first.
            while (startIndex > 0) {
                // The end index is start plus 500, so each window covers 501 indexes. For example,
                // the first covers 1 to 501 and the next starts at 502.
                tasks = taskDao.GetTasks(null, startIndex, startIndex + perQueryRecordCount, null, null, string.Empty);
                if (tasks.Count <= 0) {
                    break;
                }

                allTasks.AddRange(tasks);
                // Moving the start past the previous end keeps windows from overlapping. For
                // example, the start goes 1, 502, 1003, and no task is read twice.
                startIndex = startIndex + perQueryRecordCount + 1;
            }

            // Trims history task by task, passing the same record count to each. An empty task
            // list deletes nothing.
            foreach (Task task in allTasks) {
                taskHistoryDao.DeleteTaskHistoryByTaskIdRecordCount(task.Id, recordCount);
            }
        }

        public TaskHistory GetLastSuccessfullyExecutedItemFromHistory(int taskId, int? siteId) {
            return DaoFactory.CreateDao<ITaskHistoryDao>().GetLastSuccessfullyExecutedItemFromHistory(taskId, siteId);
        }

        public TaskHistory GetLastExecutedItemFromHistory(int taskId, int? siteId) {
            return DaoFactory.CreateDao<ITaskHistoryDao>().GetLastExecutedItemFromHistory(taskId, siteId);
        }

        public bool ProductCompletenessFactorsModified(int siteId, DateTime modifiedSince) {
            return DaoFactory.CreateDao<IProductCompletenessDao>().ProductCompletenessFactorsModified(siteId, modifiedSince);
        }

    }
}
