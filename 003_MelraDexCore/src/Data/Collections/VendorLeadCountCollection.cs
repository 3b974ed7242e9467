/*
 * Serializable typed list of VendorLeadCounts entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class VendorLeadCountCollection : EntityCollection<VendorLeadCounts>
    {
    }
}
