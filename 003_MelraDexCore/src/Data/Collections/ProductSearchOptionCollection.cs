/*
 * Serializable typed list of ProductSearchOption entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ProductSearchOptionCollection : EntityCollection<ProductSearchOption>
    {
    }
}
