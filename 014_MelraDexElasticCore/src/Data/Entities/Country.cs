namespace MelraDex.Elastic.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Entity class to hold the Country information
    /// </summary>
    [Serializable()]
    public class Country : EntityBase
    {
        /// <summary>
        /// Gets or sets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets IsoCode
        /// </summary>
        public string IsoCode { get; set; }

        /// <summary>
        /// Gets or sets Flag1
        /// </summary>
        public long Flag1 { get; set; }

        /// <summary>
        /// Gets or sets Flag2
        /// </summary>
        public long Flag2 { get; set; }

        /// <summary>
        /// Gets or sets Flag3
        /// </summary>
        public long Flag3 { get; set; }

        /// <summary>
        /// Gets or sets Flag4
        /// </summary>
        public long Flag4 { get; set; }

        /// <summary>
        /// Gets or sets CultureName
        /// </summary>
        public string CultureName { get; set; }

        /// <summary>
        /// Clones the object - a shallow copy of this object instance
        /// </summary>
        /// <returns>Instance of this object</returns>
        public Country Clone()
        {
            // Shallow copy; Name, IsoCode and CultureName are shared strings, and the four flag
            // longs are copied by value.
            return (Country)this.MemberwiseClone();
        }

        /// <summary>
        /// Overrides ToString Value
        /// </summary>
        /// <returns>String value of the entity</returns>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder(base.ToString());
            // Only the name is added to the base summary; the flags, IsoCode and CultureName are
            // not shown.
            str.AppendFormat("\nCountryName ={0}", this.Name);
            return str.ToString();
        }
    }
}
