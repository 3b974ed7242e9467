/*
 * Serializable typed list of ProductToProduct entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ProductToProductCollection : EntityCollection<ProductToProduct>
    {
    }
}
