/*
 * Serializable typed list of SearchOptionToSearchOption entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class SearchOptionToSearchOptionCollection : EntityCollection<SearchOptionToSearchOption>
    {
    }
}
