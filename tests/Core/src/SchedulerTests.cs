/*
 * Saves one task on site 3 with a setting and a daily trigger that has its own setting, then reads
 * each part back and finds the task through a filtered, paged list. Two runs are recorded, a
 * success and then a later error: the last success stays the earlier run while the task's status
 * follows the later one. Resetting the site's tasks then removes the task, its triggers and its
 * history.
 */
using System;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Settings;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// A scheduled task with its settings and trigger, its runs and the reset of a site's tasks, through
    /// SchedulerService and TaskService.
    /// </summary>
    public class SchedulerTests
    {
        [Fact]
        public void ATaskIsSavedListedRunAndResetWithItsSite()
        {
            const int siteId = 3;
            var schedulerService = ServiceFactory.CreateService<SchedulerService>();
            var taskInformation = new TaskInformation
            {
                Task = new Task { TaskName = "Catalogue update", SiteId = siteId, Type = TaskType.UpdateFullTextCatalog,
                                  Status = string.Empty, NotificationEmails = "ops@demo.example", Enabled = true }
            };
            taskInformation.TaskSettings.Add(new TaskSetting { SettingName = "BatchSize", SettingValue = "50", Enabled = true });
            var triggerInformation = new TriggerInformation { Trigger = new Trigger { TriggerName = "Nightly", Type = TriggerType.DailyTrigger, Enabled = true } };
            triggerInformation.TriggerSettings.Add(new TriggerSetting { SettingName = "StartTime", SettingValue = "02:00", Enabled = true });
            taskInformation.TriggerInformation.Add(triggerInformation);
            // One call saves the task, its settings, its trigger and the trigger's settings; the
            // generated task and trigger ids are read back from the objects afterwards.
            schedulerService.SaveTaskInformation(taskInformation);

            int taskId = taskInformation.Task.Id;
            // The lowercase search "catalogue" is expected to find the task named "Catalogue
            // update" alongside the type filter, so the search is not case-sensitive here.
            Task listed = Assert.Single(schedulerService.GetTaskList(siteId, 20, 1, TaskType.UpdateFullTextCatalog, null, "catalogue"));
            Assert.Equal(taskId, listed.Id);
            Assert.Equal("50", Assert.Single(schedulerService.GetTaskSettings(taskId)).SettingValue);
            Trigger trigger = Assert.Single(schedulerService.GetTriggersByTaskId(taskId));
            Assert.Equal("02:00", Assert.Single(schedulerService.GetTriggerSettingCollection(trigger.Id)).SettingValue);

            Assert.Null(schedulerService.GetLastSuccessfullyExecutedTaskHistory(taskId));
            // The successful run is dated ten minutes back and the failed one five minutes back,
            // so the error is the later entry.
            DateTime firstRun = DateTime.Now.AddMinutes(-10);
            schedulerService.UpdateTaskInformation(taskId, trigger.Id, "Done", string.Empty, firstRun, TaskStatusCode.Success);
            schedulerService.UpdateTaskInformation(taskId, trigger.Id, "Failed", "timeout", DateTime.Now.AddMinutes(-5), TaskStatusCode.Error);
            TaskHistory lastSuccess = schedulerService.GetLastSuccessfullyExecutedTaskHistory(taskId);
            Assert.Equal("Done", lastSuccess.Status);
            Assert.Equal(trigger.Id, lastSuccess.TriggerId);
            // The task's Status takes the text of the latest recorded run, while the last-success
            // look-up above skips that run.
            Assert.Equal("Failed", schedulerService.GetTask(taskId).Status);
            // Filtering on Success finds nothing because the task's current status code is the
            // error.
            Assert.Empty(schedulerService.GetTaskList(siteId, 20, 1, null, TaskStatusCode.Success, "catalogue"));

            // Resetting by site id is expected to remove the task's triggers and history as well,
            // as the three checks below show.
            ServiceFactory.CreateService<TaskService>().ResetTasks(siteId);
            Assert.Null(schedulerService.GetTask(taskId));
            Assert.Empty(schedulerService.GetTriggersByTaskId(taskId));
            Assert.Null(schedulerService.GetLastSuccessfullyExecutedTaskHistory(taskId));
        }
    }
}
