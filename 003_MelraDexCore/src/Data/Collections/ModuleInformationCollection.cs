/*
 * Holds ModuleInformation items; GetByInstanceId scans them in order and returns the first whose
 * Instance Id matches, or null when none does.
 */
using System;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ModuleInformationCollection : EntityCollection<ModuleInformation>
    {
        public ModuleInformation GetByInstanceId(int instanceId)
        {
            foreach (ModuleInformation mi in Items)
            {
                // Each item's Instance must be non-null, since its Id is read for every item until
                // a match is found.
                if (mi.Instance.Id == instanceId)
                {
                    return mi;
                }
            }
            return null;
        }
    }
}
