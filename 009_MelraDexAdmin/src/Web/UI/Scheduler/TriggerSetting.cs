/*
 * One named setting value of a trigger, linked back to its trigger by TriggerId.
 */
namespace MelraDex.Admin.Web.UI.Scheduler
{
    public class TriggerSetting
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
        public int TriggerId
        {
            get;
            set;
        }
    }
}
