#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for BePhone.
    /// </summary>
    [Serializable]
    public class Phone : EntityBase
    {
        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>The number.</value>
        public string Number { get; set; }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        public int? Country { get; set; }

        /// <summary>
        /// Gets or sets the type of contact.
        /// </summary>
        /// <value>The type of contact.</value>
        public ContactType ContactType { get; set; }

        /// <summary>
        /// Shallow copy. All fields are values, nullables or strings.
        /// </summary>
        public Phone Clone()
        {
            return (Phone) MemberwiseClone();
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // No space after "=", and the contact type is labelled "Contacttype".
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nPhoneNumber ={0}", Number);
            value.AppendFormat("\nCountry ={0}", Country);
            value.AppendFormat("\nContacttype ={0}", ContactType);
            return value.ToString();
        }
    }
}
