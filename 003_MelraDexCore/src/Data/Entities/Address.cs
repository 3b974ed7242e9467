using System;
using System.Text;
using MelraDex.Core.Services;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents the address object.
    /// </summary>
    [Serializable]
    public class Address : EntityBase
    {
        /// <summary>
        /// Identifies the ContactType for the address. This links back to a record in the 
        /// ContactType object
        /// </summary>
        public ContactType ContactType { get; set; }

        /// <summary>
        /// Gets or Sets the company name.
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the attention name.
        /// </summary>
        public string Attention { get; set; }

        /// <summary>
        /// The first line of address text.
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        /// The second (optional) line of address text.
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the city name.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// The state name.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Gets or sets the country id.
        /// </summary>
        public Int32 Country { get; set; }

        /// <summary>
        /// Builds an returns a <see cref="string"/> that represents the <see cref="Address"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="Address"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // State, PostalCode and Country are not included in this text; GetFullAddress is the
            // method that gives the complete address.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nCompany = {0}", this.Company);
            builder.AppendFormat("\nAttn = {0}", this.Attention);
            builder.AppendFormat("\nAddress1 = {0}", this.Address1);
            builder.AppendFormat("\nAddress2 = {0}", this.Address2);
            builder.AppendFormat("\nCity = {0}", this.City);

            return builder.ToString();
        }

        /// <summary>
        /// Clones this <see cref="Address"/> object.
        /// </summary>
        /// <returns>The cloned <see cref="Address"/> object.</returns>
        /// <seealso cref="Address"/>
        public Address Clone()
        {
            // The clone is shallow, but every member is a value, a string or an enum, so the copy
            // is independent of the original.
            return (Address)this.MemberwiseClone();
        }

        /// <summary>
        /// This returns a Full address. This is auto stitch function to combine the Address1, Address2,
        /// City, PostalCode, State and Country as required. This presumes the formatting style:
        /// 
        /// Address1, Address2, City, PostalCode, State, Country.
        /// </summary>
        /// <returns>A <see cref="String">string</see> that represents the full address</returns>
        public string GetFullAddress()
        {
            // The parts are joined in this fixed order, each one skipped when null or empty; for
            // example Address1 "1 Main St" and City "Springfield" give "1 Main St, Springfield".
            StringBuilder address = new StringBuilder();
            if (!String.IsNullOrEmpty(this.Address1))
                address.Append(this.Address1);
            if (!String.IsNullOrEmpty(this.Address2))
            {
                // A separator is added only when text is already present and it does not end in a
                // comma, so a part that already ends with "," is not followed by a second comma.
                if (address.Length > 0 && !address.ToString().EndsWith(",", StringComparison.OrdinalIgnoreCase))
                    address.Append(", ");
                address.Append(this.Address2);
            }
            if (!String.IsNullOrEmpty(this.City))
            {
                if (address.Length > 0 && !address.ToString().EndsWith(",", StringComparison.OrdinalIgnoreCase))
                    address.Append(", ");
                address.Append(this.City);
            }
            if (!String.IsNullOrEmpty(this.PostalCode))
            {
                if (address.Length > 0 && !address.ToString().EndsWith(",", StringComparison.OrdinalIgnoreCase))
                    address.Append(", ");
                address.Append(this.PostalCode);
            }
            if (!String.IsNullOrEmpty(this.State))
            {
                if (address.Length > 0 && !address.ToString().EndsWith(",", StringComparison.OrdinalIgnoreCase))
                    address.Append(", ");
                address.Append(this.State);
            }
            // The country is looked up through the location service on every call, and when the id
            // matches no country the name is simply left out.
            Country country = ServiceFactory.CreateService<LocationService>().GetCountry(this.Country);
            if (country != null)
            {
                if (address.Length > 0 && !address.ToString().EndsWith(",", StringComparison.OrdinalIgnoreCase))
                    address.Append(", ");
                address.Append(country.Name);
            }

            return address.ToString();
        }
    }
}
