/*
 * Serializable typed list of Field entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class FieldCollection : EntityCollection<Field>
    {
    }
}
