/*
 * Supplies each ModuleInstanceSetting's Name as its key to the KeyedEntityCollection base, so
 * settings are keyed by name.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ModuleInstanceSettingsCollection : KeyedEntityCollection<string, ModuleInstanceSetting>
    {
        protected override string GetKeyForItem(ModuleInstanceSetting item)
        {
            return item.Name;
        }
    }
}
