namespace MelraDex.Elastic.Core.Data.Entities
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Geo Location class to got enapsulating the country and State Level information for the Customer and Contact
    /// </summary>
    [Serializable()]
    public class GeoLocation
    {
        /// <summary>
        /// Customized Flag value to understand that the location object belongs to the user selected values.
        /// </summary>
        public const string CustomizedLocation = "Customized";

        /// <summary>
        /// Gets or sets CountryFlag1
        /// </summary>
        public long CountryFlag1 { get; set; }

        /// <summary>
        /// Gets or sets CountryFlag2
        /// </summary>
        public long CountryFlag2 { get; set; }

        /// <summary>
        /// Gets or sets CountryFlag3
        /// </summary>
        public long CountryFlag3 { get; set; }

        /// <summary>
        /// Gets or sets CountryFlag4
        /// </summary>
        public long CountryFlag4 { get; set; }

        /// <summary>
        /// Gets or sets StateFlag1
        /// </summary>
        public long StateFlag1 { get; set; }

        /// <summary>
        /// Gets a GeoLocation instance with all flag values set to maximum.
        /// </summary>
        public static GeoLocation World { get { return new GeoLocation(MaxFlag, MaxFlag, MaxFlag, MaxFlag, 0); } }

        /// <summary>
        /// Gets the maximum geo location flag value.
        /// </summary>
        public const long MaxFlag = long.MaxValue;

        /// <summary>
        /// Initializes a new instance of the GeoLocation class.
        /// </summary>
        public GeoLocation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the GeoLocation class.
        /// </summary>
        /// <param name="countryFlag1">Country flag</param>
        /// <param name="countryFlag2">Country flag</param>
        /// <param name="countryFlag3">Country flag</param>
        /// <param name="countryFlag4">Country flag</param>
        /// <param name="stateFlag1">State flag</param>
        public GeoLocation(long countryFlag1, long countryFlag2, long countryFlag3, long countryFlag4, long stateFlag1)
        {
            // Four country flag words plus one state word together form one bit set; a bit is set
            // when that country or state is included.
            this.CountryFlag1 = countryFlag1;
            this.CountryFlag2 = countryFlag2;
            this.CountryFlag3 = countryFlag3;
            this.CountryFlag4 = countryFlag4;
            this.StateFlag1 = stateFlag1;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Concat(System.Object,System.Object)", Justification = "Converting to string is not required here")]
        public override string ToString()
        {
            // The five values are joined with no separator, so different flag sets can give the
            // same string, for example 1 and 23 against 12 and 3.
            return string.Concat(CountryFlag1, CountryFlag2, CountryFlag3, CountryFlag4, StateFlag1);
        }

        /// <summary>
        /// Bitwise AND's this geo location to given geolocation
        /// </summary>
        /// <param name="geoLocation">Geolocation to AND with</param>
        public void And(GeoLocation geoLocation)
        {
            // Keeps only bits set in both locations, giving the countries and states they share. A
            // null argument throws NullReferenceException.
            this.CountryFlag1 = this.CountryFlag1 & geoLocation.CountryFlag1;
            this.CountryFlag2 = this.CountryFlag2 & geoLocation.CountryFlag2;
            this.CountryFlag3 = this.CountryFlag3 & geoLocation.CountryFlag3;
            this.CountryFlag4 = this.CountryFlag4 & geoLocation.CountryFlag4;
            this.StateFlag1 = this.StateFlag1 & geoLocation.StateFlag1;
        }

        /// <summary>
        /// Bitwise OR's this geo location to provided geolocation
        /// </summary>
        /// <param name="geoLocation">geolocation to perform or operation with</param>
        public void Or(GeoLocation geoLocation)
        {
            // Sets every bit set in either location, giving the union of the two.
            this.CountryFlag1 = this.CountryFlag1 | geoLocation.CountryFlag1;
            this.CountryFlag2 = this.CountryFlag2 | geoLocation.CountryFlag2;
            this.CountryFlag3 = this.CountryFlag3 | geoLocation.CountryFlag3;
            this.CountryFlag4 = this.CountryFlag4 | geoLocation.CountryFlag4;
            this.StateFlag1 = this.StateFlag1 | geoLocation.StateFlag1;
        }

        /// <summary>
        /// Bitwise XOR's this geo location to provided geolocation
        /// </summary>
        /// <param name="geoLocation">geolocation to XOR with</param>
        public void Xor(GeoLocation geoLocation)
        {
            // Flips the bits that are set in the argument; on its own this can add locations as
            // well as remove them.
            this.CountryFlag1 = this.CountryFlag1 ^ geoLocation.CountryFlag1;
            this.CountryFlag2 = this.CountryFlag2 ^ geoLocation.CountryFlag2;
            this.CountryFlag3 = this.CountryFlag3 ^ geoLocation.CountryFlag3;
            this.CountryFlag4 = this.CountryFlag4 ^ geoLocation.CountryFlag4;
            this.StateFlag1 = this.StateFlag1 ^ geoLocation.StateFlag1;
        }

        /// <summary>
        /// Excludes the geolocation.
        /// </summary>
        /// <param name="geoLocation">The geo location.</param>
        public void Exclude(GeoLocation geoLocation)
        {
            // Take a backup of the this geo location properties.
            GeoLocation tempGeoLocation = new GeoLocation(this.CountryFlag1, this.CountryFlag2, this.CountryFlag3, this.CountryFlag4, this.StateFlag1);

            // Perform XOR between this geolocation and the provided geolocation
            this.Xor(geoLocation);

            // Perform AND between the XOR value and the backued up geo location.
            this.And(tempGeoLocation);
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <returns>
        /// true if the specified Object is equal to the current Object; otherwise, false.
        /// </returns>
        /// <param name="obj"> The Object to compare with the current Object. </param>
        public override bool Equals(object obj)
        {
            // StateFlag1 is not compared, so two locations that differ only in their state flags
            // count as equal.
            bool equals = false;

            if (obj != null)
            {
                GeoLocation geoLocation = obj as GeoLocation;
                if (geoLocation != null)
                {
                    // Every bit of each country word must match; partly overlapping locations are
                    // not equal.
                    if (CountryFlag1 == geoLocation.CountryFlag1 && CountryFlag2 == geoLocation.CountryFlag2 && CountryFlag3 == geoLocation.CountryFlag3 && CountryFlag4 == geoLocation.CountryFlag4)
                    {
                        equals = true;
                    }
                }
            }

            return equals;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current Object.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is built from the same country words that Equals compares, so equal
            // locations give equal hashes.
            unchecked
            {
                int hash = CountryFlag1.GetHashCode();
                hash = (hash * 31) + CountryFlag2.GetHashCode();
                hash = (hash * 31) + CountryFlag3.GetHashCode();
                hash = (hash * 31) + CountryFlag4.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Determines whether the geo location is world.
        /// </summary>
        /// <param name="countryFlag1">The country flag1.</param>
        /// <param name="countryFlag2">The country flag2.</param>
        /// <param name="countryFlag3">The country flag3.</param>
        /// <param name="countryFlag4">The country flag4.</param>
        /// <returns>
        /// Returns true if the geo location is world else false.
        /// </returns>
        public static bool IsWorld(long countryFlag1, long countryFlag2, long countryFlag3, long countryFlag4)
        {
            bool isWorld = false;

            // MaxFlag is long.MaxValue, so all 63 non-sign bits are set and the sign bit is clear;
            // a word with the sign bit set, such as -1, is not treated as world. World also sets
            // StateFlag1 to 0, which this check ignores.
            if (countryFlag1 == MaxFlag && countryFlag2 == MaxFlag && countryFlag3 == MaxFlag && countryFlag4 == MaxFlag)
            {
                isWorld = true;
            }

            return isWorld;
        }
    }
}
