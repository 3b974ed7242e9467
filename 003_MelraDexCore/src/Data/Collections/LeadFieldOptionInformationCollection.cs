/*
 * Serializable EntityCollection of LeadFieldOptionInformation items, adding no members of its own.
 */
using System;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class LeadFieldOptionInformationCollection : EntityCollection<LeadFieldOptionInformation>
    {
    }
}
