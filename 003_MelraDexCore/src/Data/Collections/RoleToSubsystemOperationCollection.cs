/*
 * Serializable typed list of RoleToSubsystemOperation entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class RoleToSubsystemOperationCollection : EntityCollection<RoleToSubsystemOperation>
    {
    }
}
