/*
 * Generic collection of SettingBase-derived settings found by exact, case-sensitive SettingName,
 * each lookup taking the first match in order. The one-argument GetSettingValue returns the stored
 * value even when empty, and an empty string when no setting has the name.
 */
using System;
using System.Linq;
using MelraDex.Core.Data.Entities.Settings;

namespace MelraDex.Core.Data.Collections.SettingCollections
{
    /// <summary>
    /// A collection of settings
    /// </summary>
    [Serializable]
    public class SettingCollection<T> : EntityCollection<T> where T : SettingBase
    {
        public string GetSettingValue(string settingName)
        {
            T setting = Items.FirstOrDefault(a => a.SettingName == settingName);
            if (setting != null) return setting.SettingValue;

            return string.Empty;
        }

        /// <summary>
        /// Falls back to defaultValue both when the setting is missing and when its value is null
        /// or empty; e.g. a stored "" with default "10" returns "10".
        /// </summary>
        public string GetSettingValue(string settingName, string defaultValue)
        {
            T setting = Items.FirstOrDefault(a => a.SettingName == settingName);
            if (setting != null && !string.IsNullOrEmpty(setting.SettingValue)) return setting.SettingValue;

            return defaultValue;
        }

        /// <summary>
        /// Reports presence only, so it is true even when the found setting's value is empty.
        /// </summary>
        public bool HasSetting(string settingName)
        {
            bool hasSetting = false;
            T setting = Items.FirstOrDefault(a => a.SettingName == settingName);
            if (setting != null) hasSetting = true;

            return hasSetting;
        }
    }
}
