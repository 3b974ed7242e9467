/*
 * SettingCollection for TaskSetting items, inheriting name-based lookups.
 */
using System;
using MelraDex.Core.Data.Entities.Settings;

namespace MelraDex.Core.Data.Collections.SettingCollections
{
    [Serializable]
    public class TaskSettingCollection : SettingCollection<TaskSetting>
    {
    }
}
