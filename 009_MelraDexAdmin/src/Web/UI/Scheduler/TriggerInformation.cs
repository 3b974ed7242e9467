/*
 * Describes a trigger for the UI in the same shape as TaskInformation: its id, type, setting
 * entries and the URLs of its settings and edit popup dialogs. The settings list starts empty and
 * is filled in place.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Admin.Web.UI.Scheduler
{
    public class TriggerInformation
    {
        private List<TriggerSetting> _triggerSettings = new List<TriggerSetting>();
        public int TriggerId
        {
            get;
            set;
        }
        public TriggerType TriggerType
        {
            get;
            set;
        }
        public List<TriggerSetting> TriggerSettings
        {
            get
            {
                return _triggerSettings;
            }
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
