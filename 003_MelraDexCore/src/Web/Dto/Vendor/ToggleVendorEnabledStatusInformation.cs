/*
 * Serializable request pairing a vendor id with the enabled state to set.
 */
using System;

namespace MelraDex.Core.Web.Dto.Vendor
{
    [Serializable]
    public class ToggleVendorEnabledStatusInformation
    {
        public int VendorId { get; set; }

        public bool EnableVendor { get; set; }
    }
}
