#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for BlContact.
    /// </summary>
    [Serializable]
    public class Contact : EntityBase
    {
        /// <summary>
        /// Gets or sets the contact entity type id.
        /// </summary>
        /// <value>The contact entity type id.</value>
        public ContactEntityType ContactEntityTypeId { get; set; }
        /// <summary>
        /// Gets or sets the contact entity id.
        /// </summary>
        /// <value>The contact entity id.</value>
        public int ContactEntityId { get; set; }

        /// <summary>
        /// Gets or sets the contact type id.
        /// </summary>
        /// <value>The contact type id.</value>
        public int ContactTypeId { get; set; }

        /// <summary>
        /// Gets or sets the country flag1.
        /// </summary>
        /// <value>The country flag1.</value>
        public long CountryFlag1 { get; set; }

        /// <summary>
        /// Gets or sets the country flag2.
        /// </summary>
        /// <value>The country flag2.</value>
        public long CountryFlag2 { get; set; }

        /// <summary>
        /// Gets or sets the country flag3.
        /// </summary>
        /// <value>The country flag3.</value>
        public long CountryFlag3 { get; set; }

        /// <summary>
        /// Gets or sets the country flag4.
        /// </summary>
        /// <value>The country flag4.</value>
        public long CountryFlag4 { get; set; }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Unlike its siblings, this output starts with no base Id, Created, Modified or
            // Enabled line, so the first character is a newline. ContactTypeId is not printed.
            var value = new StringBuilder();
            value.AppendFormat("\nContactEntityTypeId = {0}", ContactEntityTypeId);
            value.AppendFormat("\nContactEntityId = {0}", ContactEntityId);
            value.AppendFormat("\nCountryFlag1 = {0}", CountryFlag1);
            value.AppendFormat("\nCountryFlag2 = {0}", CountryFlag2);
            value.AppendFormat("\nCountryFlag3 = {0}", CountryFlag3);
            value.AppendFormat("\nCountryFlag4 = {0}", CountryFlag4);
            return value.ToString();
        }
    }
}
