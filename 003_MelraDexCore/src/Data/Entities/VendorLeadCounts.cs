using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a <see cref="VendorLeadCounts"/> object.
    /// </summary>
    [Serializable]
    public class VendorLeadCounts
    {
        /// <summary>
        /// Gets or sets the <see cref="VendorLeadCounts.VendorId">Id</see> for the <see cref="Vendor"/>.
        /// </summary>
        /// <seealso cref="Int32"/>
        public Int32 VendorId { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="ActionId">Id</see> for the <see cref="Action"/>.
        /// </summary>
        /// <seealso cref="Int32"/>
        public Int32 ActionId { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="ActionName"/> for the <see cref="Action"/>.
        /// </summary>
        /// <seealso cref="String"/>
        public String ActionName { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="LeadCount"/> for the <see cref="VendorLeadCounts"/> object.
        /// </summary>
        /// <seealso cref="Int32"/>
        public Int32 LeadCount { get; set; }
    }
}
