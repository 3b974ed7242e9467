/*
 * Serializable EntityCollection of VPDirectory entities, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class VPDirectoryCollection : EntityCollection<VPDirectory>
    {
    }
}
