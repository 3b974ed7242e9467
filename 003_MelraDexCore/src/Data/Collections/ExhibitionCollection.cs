/*
 * Serializable typed list of Exhibition entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ExhibitionCollection : EntityCollection<Exhibition>
    {
    }
}
