using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="State"/> entity.
    /// </summary>
    [Serializable]
    public class State : EntityBase
    {
        /// <summary>
        /// Gets or sets the state name.
        /// </summary>
        /// <seealso cref="String"/>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier for the country.
        /// </summary>
        /// <seealso cref="Int32"/>
        public Int32 CountryId { get; set; }

        /// <summary>
        /// Gets or sets the ISO code.
        /// </summary>
        /// <seealso cref="String"/>
        public String IsoCode { get; set; }

        /// <summary>
        /// Flag 1.
        /// </summary>
        public Int64 Flag1 { get; set; }

        /// <summary>
        /// Clone this <see cref="State"/> object.
        /// </summary>
        /// <returns>The cloned <see cref="State"/> object.</returns>
        /// <seealso cref="State"/>
        public State Clone()
        {
            // The clone is shallow, but every member is a value or a string, so changing the copy
            // leaves the original untouched.
            return (State)this.MemberwiseClone();
        }

        /// <summary>
        /// Builds and returns a string that represents the <see cref="State"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="State"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(base.ToString());
            // Flag1 is not included in this text, so two states that differ only in their flag
            // print the same.
            builder.AppendFormat("\nStateName ={0}", this.Name);
            builder.AppendFormat("\nCountryId ={0}", this.CountryId);
            builder.AppendFormat("\nIsoCode ={0}", this.IsoCode);
            return builder.ToString();
        }
    }
}
