/*
 * Serializable EntityCollection of VendorProductSummary items, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class VendorProductSummaryCollection : EntityCollection<VendorProductSummary>
    {
    }
}
