/*
 * Serializable typed list of PageType entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class PageTypeCollection : EntityCollection<PageType>
    {
    }
}
