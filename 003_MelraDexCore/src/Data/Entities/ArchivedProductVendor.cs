/*
 * Joins an archived product to one vendor by their ids.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
    public class ArchivedProductVendor : EntityBase
    {
        public int ArchivedProductId { get; set; }
        public int VendorId { get; set; }
    }
}
