/*
 * Serializable EntityCollection of SpecificationInformation items, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class SpecificationInformationCollection : EntityCollection<SpecificationInformation> { }
}
