/*
 * Serializable typed list of FieldToField entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class FieldToFieldCollection : EntityCollection<FieldToField>
    {
    }
}
