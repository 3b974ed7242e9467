/*
 * A page of task history entries, with TotalCount kept separately from the list, which starts
 * empty and has no setter.
 */
using System.Collections.Generic;
using MelraDex.Core.Web.Dto.Task;

namespace MelraDex.Admin.Web.UI.Scheduler
{
    public class TaskHistoryList
    {
        private List<TaskHistory> _taskHistories = new List<TaskHistory>();
        public int TotalCount { get; set; }
        public List<TaskHistory> TaskHistories
        {
            get { return _taskHistories; }
        }
    }
}
