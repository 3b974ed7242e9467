/*
 * Pairs a content-to-content link with the AssociateAllVendorProducts flag, which defaults to
 * false.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [Serializable]
    public class VendorToContentAssociation
    {
        public ContentToContent ContentToContent { get; set; }
        public bool AssociateAllVendorProducts { get; set; }
    }
}
