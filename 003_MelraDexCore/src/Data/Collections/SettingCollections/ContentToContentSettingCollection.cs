/*
 * SettingCollection for ContentToContentSetting items, inheriting the name-based setting lookups.
 */
using System;
using MelraDex.Core.Data.Entities.Settings;

namespace MelraDex.Core.Data.Collections.SettingCollections
{
    [Serializable]
    public class ContentToContentSettingCollection : SettingCollection<ContentToContentSetting>
    {
    }
}
