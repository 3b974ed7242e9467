/*
 * Serializable typed list of FieldOptionToFieldOption entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class FieldOptionToFieldOptionCollection : EntityCollection<FieldOptionToFieldOption>
    {
    }
}
