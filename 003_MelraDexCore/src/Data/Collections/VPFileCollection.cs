/*
 * Serializable EntityCollection of VPFile entities, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class VPFileCollection : EntityCollection<VPFile>
    {
    }
}
