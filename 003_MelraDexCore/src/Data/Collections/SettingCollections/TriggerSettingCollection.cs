/*
 * SettingCollection for TriggerSetting items, inheriting name-based lookups.
 */
using System;
using MelraDex.Core.Data.Entities.Settings;

namespace MelraDex.Core.Data.Collections.SettingCollections
{
    [Serializable]
    public class TriggerSettingCollection : SettingCollection<TriggerSetting>
    {
    }
}
