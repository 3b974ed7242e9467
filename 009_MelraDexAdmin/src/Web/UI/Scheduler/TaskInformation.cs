/*
 * Describes a scheduled task for the UI: its id, type, setting entries and the URLs of its
 * settings and edit popup dialogs. The settings list starts empty and, having no setter, is filled
 * in place.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Admin.Web.UI.Scheduler
{
    public class TaskInformation
    {
        private List<TaskSetting> _taskSettings = new List<TaskSetting>();
        public int TaskId
        {
            get;
            set;
        }
        public TaskType TaskType
        {
            get;
            set;
        }
        public List<TaskSetting> TaskSettings
        {
            get { return _taskSettings; }
        }
        public string SettingPopupDialogUrl
        {
            get;
            set;
        }
        public string EditPopupDialogUrl
        {
            get;
            set;
        }
    }
}
