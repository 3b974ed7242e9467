/*
 * Bundles a category-vendor record with a vendor and a category as a serializable holder without
 * logic.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CategoryVendorInformation
    {
        public CategoryVendor CategoryVendor { get; set; }
        public Vendor Vendor { get; set; }
        public Category Category { get; set; }
    }
}
