/*
 * Serializable typed list of ProductCompleteness entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ProductCompletenessCollection : EntityCollection<ProductCompleteness>
    {
    }
}
