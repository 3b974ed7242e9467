using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="VendorCurrencyLocation"/> entity.
    /// </summary>
    [Serializable]
    public class VendorCurrencyLocation : EntityBase
    {
        /// <summary>
        /// Gets or sets the VendorId.
        /// </summary>
        /// <seealso cref="int"/>
        public int VendorId { get; set; }

        /// <summary>
        /// Gets or sets the CurrencyId.
        /// </summary>
        /// <seealso cref="int"/>
        public int CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the LocationType.
        /// </summary>
        /// <seealso cref="int"/>
        public LocationType LocationType { get; set; }

        /// <summary>
        /// Gets or sets the LocationId.
        /// </summary>
        /// <seealso cref="int"/>
        public int LocationId { get; set; }

        /// <summary>
        /// Builds a <see cref="string" /> that represents this object.
        /// </summary>
        /// <returns>String that represents this object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // LocationType is printed by its enum name under a label that says Id.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nVendorId = {0}", this.VendorId);
            builder.AppendFormat("\nCurrencyId = {0}", this.CurrencyId);
            builder.AppendFormat("\nLocationTypeId = {0}", this.LocationType);
            // LocationId is read according to LocationType, so the same number can point to
            // different kinds of location.
            builder.AppendFormat("\nLocationId = {0}", this.LocationId);

            return builder.ToString();
        }
    }
}
