using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a spider object
    /// </summary>
    [Serializable]
    public class UserAgent : EntityBase
    {

        /// <summary>
        /// Gets or sets the spider name
        /// </summary>
        /// <seealso cref="string"/>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the spider description
        /// </summary>
        /// <seealso cref="string"/>
        public String Description { get; set; }

        /// <summary>
        /// Gets or sets the item indicating whether the Spider is Blocked or not
        /// </summary>
        /// <seealso cref="bool"/>
        public Boolean Blocked { get; set; }

        /// <summary>
        /// Gets or sets the item indicating whether the Spider name needs to be a full
        /// name match or not e.g crawler should match crawler and not webcrawler
        /// </summary>
        /// <seealso cref="bool"/>
        public Boolean FullNameMatch { get; set; }

        /// <summary>
        /// Builds and returns a <see cref="string"/> that represents the object
        /// </summary>
        /// <returns>String that represents the <see cref="UserAgent"/> object</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each field is appended after the base description on its own line.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nName = {0}", this.Name);
            builder.AppendFormat("\nDescription = {0}", this.Description);
            builder.AppendFormat("\nBlocked = {0}", this.Blocked);
            // When FullNameMatch is true, the name must match the whole agent name rather than a
            // substring.
            builder.AppendFormat("\nFullNameMatch = {0}", this.FullNameMatch);
            return builder.ToString();
        }

    }
}
