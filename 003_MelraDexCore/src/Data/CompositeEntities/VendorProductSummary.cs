using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    /// <summary>
    /// Composite object associating the core.Vendor entity with
    /// one associated core.VendorProductCounts entity.
    /// </summary>
    [Serializable]
    public class VendorProductSummary
    {
        #region Properties

        /// <summary>
        /// Gets or sets the core.Vendor entity property.
        /// </summary>
        public Vendor VendorInfo { get; set; }

        /// <summary>
        /// Gets or sets the core.VendorProductCounts entity property.
        /// </summary>
        public VendorProductCounts VendorProductCountInfo { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// VendorInfo and VendorProductCountInfo both start null and must be assigned by the
        /// caller.
        /// </summary>
        public VendorProductSummary()
        {
        }

        #endregion
    }
}
