#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for BeCountry.
    /// </summary>
    [Serializable]
    public class Country : EntityBase
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the ISO code.
        /// </summary>
        /// <value>The ISO code.</value>
        public string IsoCode { get; set; }

        /// <summary>
        /// Gets or sets the flag1.
        /// </summary>
        /// <value>The flag1.</value>
        public long Flag1 { get; set; }

        /// <summary>
        /// Gets or sets the flag2.
        /// </summary>
        /// <value>The flag2.</value>
        public long Flag2 { get; set; }

        /// <summary>
        /// Gets or sets the flag3.
        /// </summary>
        /// <value>The flag3.</value>
        public long Flag3 { get; set; }

        /// <summary>
        /// Gets or sets the flag4.
        /// </summary>
        /// <value>The flag4.</value>
        public long Flag4 { get; set; }

        /// <summary>
        /// Stored alongside the four long flag fields and copied by Clone.
        /// </summary>
        public string CultureName { get; set; }

        /// <summary>
        /// Shallow copy. Every field is a value or a string, so changing the copy leaves the
        /// original as it was.
        /// </summary>
        public Country Clone()
        {
            return (Country)this.MemberwiseClone();
        }

        /// <summary>
        /// Only the name is logged after the base line, and there is no space after "=". IsoCode,
        /// the flags and CultureName are left out.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nCountryName ={0}", Name);
            return value.ToString();
        }
    }
}
