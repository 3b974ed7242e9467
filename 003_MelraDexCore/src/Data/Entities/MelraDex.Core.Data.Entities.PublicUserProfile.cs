namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an Public User Profile entity in VP.
    /// </summary>
    [Serializable]
    public class PublicUserProfile : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the PublicUserId.
        /// </summary>
        public int PublicUserId { get; set; }

        /// <summary>
        /// Gets and sets the salutation id.
        /// </summary>
        public int? Salutation { get; set; }

        /// <summary>
        /// Gets and sets the FirstName.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets and sets the LastName.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets and sets the AddressLine1.
        /// </summary>
        public string AddressLine1 { get; set; }

        /// <summary>
        /// Gets and sets the AddressLine2.
        /// </summary>
        public string AddressLine2 { get; set; }

        /// <summary>
        /// Gets and sets the City.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Gets and sets the State.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Gets and sets the CountryId.
        /// </summary>
        public int? CountryId { get; set; }

        /// <summary>
        /// Gets and sets the PhoneNumber.
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets and sets the PostalCode.
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Gets and sets the Company.
        /// </summary>
        public string Company { get; set; }

        #endregion

        /// <summary>
        /// Gets the user's combined fist and last name.
        /// Leaves out other bits if not present.
        /// </summary>
        /// <returns>A string containing the user's combined first and last names</returns>
        public string GetName()
        {
            // Null or empty parts are skipped, and the single space is added only when both names
            // are present. For example, FirstName "Ann" and LastName "Lee" give "Ann Lee", only
            // LastName "Lee" gives "Lee", and neither gives "".
            StringBuilder builder = new StringBuilder();
            if(!string.IsNullOrEmpty(this.FirstName))
                builder.Append(this.FirstName);
            if(!string.IsNullOrEmpty(this.LastName))
            {
                if(builder.Length > 0)
                    builder.Append(" ");
                builder.Append(this.LastName);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Gets a combinied address from all the supplied bits,
        /// Leaves out bits if not present.
        /// </summary>
        /// <returns>A string containing the user's combined address</returns>
        public string GetAddress()
        {
            // The parts are joined in the order AddressLine1, AddressLine2, City, State,
            // PostalCode. The ", " separator is added only once something has already been
            // written, so there are no leading or doubled commas. For example, City "Oslo" and
            // PostalCode "0150" give "Oslo, 0150". CountryId, PhoneNumber and Company are not
            // included.
            StringBuilder builder = new StringBuilder();
            if(!string.IsNullOrEmpty(this.AddressLine1))
                builder.Append(this.AddressLine1);
            if(!string.IsNullOrEmpty(this.AddressLine2))
            {
                if(builder.Length > 0)
                    builder.Append(", ");
                builder.Append(this.AddressLine2);
            }
            if(!string.IsNullOrEmpty(this.City))
            {
                if(builder.Length > 0)
                    builder.Append(", ");
                builder.Append(this.City);
            }
            if(!string.IsNullOrEmpty(this.State))
            {
                if(builder.Length > 0)
                    builder.Append(", ");
                builder.Append(this.State);
            }
            if(!string.IsNullOrEmpty(this.PostalCode))
            {
                if(builder.Length > 0)
                    builder.Append(", ");
                builder.Append(this.PostalCode);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Public User Profile.</returns>
        public override String ToString()
        {
            // PhoneNumber is not printed, and the FirstName line ends with a trailing space.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nPublicUserId = {0}", this.PublicUserId);
            builder.AppendFormat("\nSalutation = {0}", this.Salutation);
            builder.AppendFormat("\nFirstName = {0} ", this.FirstName);
            builder.AppendFormat("\nLastName = {0}", this.LastName);
            builder.AppendFormat("\nAddressLine = {0}", this.AddressLine1);
            builder.AppendFormat("\nAddressLine2 = {0}", this.AddressLine2);
            builder.AppendFormat("\nCity = {0}", this.City);
            builder.AppendFormat("\nState = {0}", this.State);
            builder.AppendFormat("\nCountryId = {0}", this.CountryId);
            builder.AppendFormat("\nPostalCode = {0}", this.PostalCode);
            builder.AppendFormat("\nCompany = {0}", this.Company);
            return builder.ToString();
        }
    }
}
