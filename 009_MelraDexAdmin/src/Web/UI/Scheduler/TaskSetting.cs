/*
 * One named setting value of a scheduled task, linked back to its task by TaskId.
 */
namespace MelraDex.Admin.Web.UI.Scheduler
{
    public class TaskSetting
    {
        public int Id
        {
            get;
            set;
        }
        public string SettingValue
        {
            get;
            set;
        }
        public string SettingName
        {
            get;
            set;
        }
        public int TaskId
        {
            get;
            set;
        }
    }
}
