/*
 * Serializable list of composite LeadEntityInformation records built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class LeadEntityInformationCollection : EntityCollection<LeadEntityInformation>
    {
    }
}
