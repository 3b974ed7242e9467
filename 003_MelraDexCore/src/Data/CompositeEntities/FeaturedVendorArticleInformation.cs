/*
 * Links an Article to a Vendor, with the vendor carried both as a VendorId and as the Vendor
 * entity.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class FeaturedVendorArticleInformation
    {
        public int VendorId { get; set; }
        public Article Article { get; set; }
        public Vendor Vendor { get; set; }

    }
}
