/*
 * Holds ProductVendorInformation items; GetManufacturer returns the Vendor of the first item whose
 * ProductVendor is flagged as manufacturer, or null when none is.
 */
using System;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ProductVendorInformationCollection : EntityCollection<ProductVendorInformation>
    {
        public Vendor GetManufacturer()
        {
            Vendor vendor = null;
            foreach (ProductVendorInformation pvi in Items)
            {
                // The loop breaks on the first hit, so later manufacturer entries are ignored;
                // each item's ProductVendor must be non-null.
                if (pvi.ProductVendor.IsManufacturer)
                {                    
                    vendor = pvi.Vendor;
                    break;
                }
            }
            return vendor;
        }
    }
}
