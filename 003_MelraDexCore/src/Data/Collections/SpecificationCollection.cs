/*
 * Serializable EntityCollection of Specification entities, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class SpecificationCollection : EntityCollection<Specification>
    {
    }
}
