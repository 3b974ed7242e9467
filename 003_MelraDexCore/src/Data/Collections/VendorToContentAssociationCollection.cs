/*
 * Serializable list of composite VendorToContentAssociation records, with EntityCollection's
 * AddRange and TotalCount.
 */
using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class VendorToContentAssociationCollection : EntityCollection<VendorToContentAssociation>
    {
    }
}
