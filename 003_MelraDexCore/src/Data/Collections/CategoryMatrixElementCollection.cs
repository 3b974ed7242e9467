/*
 * Serializable EntityCollection of CategoryMatrixElement items, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class CategoryMatrixElementCollection : EntityCollection<CategoryMatrixElement> 
    {
    }
}
