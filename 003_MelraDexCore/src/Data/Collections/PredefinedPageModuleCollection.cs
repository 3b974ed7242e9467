/*
 * Serializable EntityCollection of PredefinedPageModule entities, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class PredefinedPageModuleCollection : EntityCollection<PredefinedPageModule>
    {
    }
}
