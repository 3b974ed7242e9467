/*
 * Gathers a lead with a product, a vendor, a public user and a public user profile as one
 * serializable bundle.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class LeadDeployInformation
    {
        public Lead Lead { get; set; }
        public Product Product { get; set; }
        public Vendor Vendor { get; set; }
        public PublicUser User { get; set; }
        public PublicUserProfile Profile { get; set; }
    }
}
