/*
 * Serializable EntityCollection of PageClickThrough entities, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{

    [Serializable]
    public class PageClickThroughCollection : EntityCollection<PageClickThrough>
    {
    }
}
