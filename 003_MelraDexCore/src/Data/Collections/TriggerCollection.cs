/*
 * Serializable EntityCollection of Trigger entities, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class TriggerCollection : EntityCollection<Trigger> {}
}
