/*
 * Serializable EntityCollection of ModuleInstance entities, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ModuleInstanceCollection : EntityCollection<ModuleInstance>
    {
    }
}
