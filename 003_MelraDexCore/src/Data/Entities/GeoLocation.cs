using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a geographic location, consisting of a country, a state, a continent etc.
    /// This class is based on the concept of "flags" where the the set of countries and states
    /// are represented by a 320 bit number. Each country maps to a unique country flag bit in
    /// a bit mask. New countries can be added by assigning new country flag constant for a country
    /// and adding the IsoCode/Flag mapping in Location Services. Make such that the each new country flag
    /// is just the previous value shifted left by 1 bit. There is a limit of 256 countries because
    /// of this.
    /// State flags follow a similar model. To add a new state, define new state flags and map them
    /// to the isocode in the Location Services layer. If a state is deleted from the database,
    /// you can reuse the corresponding state flag to avoid tainting flags.
    /// A state belongs to one country only. You can therefore map a single 64 bit state flag to 
    /// multiple states in different countries. Example, state of Victoria maps to the 60th bit
    /// in the state flag mask. This maps to the states of NSW in Australia and Hyogo in Japan.
    /// Since a state is always in a single country we can always differentiate located from the 
    /// state. There is no constraint on how many states there can be per country. The total
    /// number of unique states of course does have a limit in that there can only be 64 unique
    /// state flags.
    /// All flags are backed by a 64 bit number defined by long.
    /// Country flags are represented by 4 blocks of country flags for a total of 256 bits.
    /// The final 64 bits is represented by a single state flag.
    /// </summary>
    [Serializable]
    public class GeoLocation
    {
        /// <summary>
        /// Every bit except the sign bit is set, so each of the four country blocks holds 63 usable
        /// flags rather than 64.
        /// </summary>
        public const Int64 MaxFlag = Int64.MaxValue;
        public const String CustomizedLocation = "Customized";

        /// <summary>
        /// Various country flags.
        /// CountryFlagX shold be equal to the previous value << 1
        /// </summary>
        public Int64 CountryFlag1 { get; set; }
        public Int64 CountryFlag2 { get; set; }
        public Int64 CountryFlag3 { get; set; }
        public Int64 CountryFlag4 { get; set; }
        public Int64 StateFlag1 { get; set; }
        /// <summary>
        /// A new instance is built on every read, so callers may change the result freely; the
        /// state block is zero because every country is already included.
        /// </summary>
        public static GeoLocation World
        {
            get { return new GeoLocation(MaxFlag, MaxFlag, MaxFlag, MaxFlag, 0); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GeoLocation()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="countryFlag1"></param>
        /// <param name="countryFlag2"></param>
        /// <param name="countryFlag3"></param>
        /// <param name="countryFlag4"></param>
        /// <param name="stateFlag1"></param>
        public GeoLocation(Int64 countryFlag1, Int64 countryFlag2, Int64 countryFlag3, Int64 countryFlag4, Int64 stateFlag1)
        {
            CountryFlag1 = countryFlag1;
            CountryFlag2 = countryFlag2;
            CountryFlag3 = countryFlag3;
            CountryFlag4 = countryFlag4;
            StateFlag1 = stateFlag1;
        }

        public override string ToString()
        {
            // The five values are joined with no separator, so different flag sets can produce the
            // same text; for example 1 and 23 read the same as 12 and 3.
            return CountryFlag1 + "" + CountryFlag2 + "" + CountryFlag3 + "" + CountryFlag4 + "" + StateFlag1;
        }
        
        /// <summary>
        /// Performs the logical AND operation with the two GeoLocations.
        /// </summary>
        /// <param name="geoLocation">A GeoLocation to perform AND operation with this GeoLocation</param>
        public void And(GeoLocation geoLocation)
        {
            // All five blocks are combined, the state block included, so a state flag survives
            // only when both locations carry it.
            CountryFlag1 = CountryFlag1 & geoLocation.CountryFlag1;
            CountryFlag2 = CountryFlag2 & geoLocation.CountryFlag2;
            CountryFlag3 = CountryFlag3 & geoLocation.CountryFlag3;
            CountryFlag4 = CountryFlag4 & geoLocation.CountryFlag4;
            StateFlag1 = StateFlag1 & geoLocation.StateFlag1;
        }

        /// <summary>
        /// Performs the logical or operation with the two GeoLocations.
        /// </summary>
        /// <param name="geoLocation"></param>
        public void Or(GeoLocation geoLocation)
        {
            CountryFlag1 = CountryFlag1 | geoLocation.CountryFlag1;
            CountryFlag2 = CountryFlag2 | geoLocation.CountryFlag2;
            CountryFlag3 = CountryFlag3 | geoLocation.CountryFlag3;
            CountryFlag4 = CountryFlag4 | geoLocation.CountryFlag4;
            StateFlag1 = StateFlag1 | geoLocation.StateFlag1;
        }

        /// <summary>
        /// Performs the Exclusive OR of the two GeoLocations
        /// </summary>
        /// <param name="geoLocation"></param>
        public void Xor(GeoLocation geoLocation)
        {
            CountryFlag1 = CountryFlag1 ^ geoLocation.CountryFlag1;
            CountryFlag2 = CountryFlag2 ^ geoLocation.CountryFlag2;
            CountryFlag3 = CountryFlag3 ^ geoLocation.CountryFlag3;
            CountryFlag4 = CountryFlag4 ^ geoLocation.CountryFlag4;
            StateFlag1 = StateFlag1 ^ geoLocation.StateFlag1;
        }

        /// <summary>
        /// Removes all the locations in the supplied argument from this object
        /// </summary>
        /// <param name="geoLocation">GeoLocation to exclude</param>
        public void Exclude(GeoLocation geoLocation)
        {
            // The copy keeps the flags from before the Xor, because the And that follows needs the
            // original set.
            GeoLocation geoLocationCopy = new GeoLocation(this.CountryFlag1, this.CountryFlag2, this.CountryFlag3,
                this.CountryFlag4, this.StateFlag1);
            // After the Xor a bit is set where exactly one side had it, which can include bits
            // found only in the argument.
            this.Xor(geoLocation);
            // Masking with the original drops bits that came only from the argument, leaving this
            // minus the argument; for example 1100 excluding 1010 gives 0110, then 0100.
            this.And(geoLocationCopy);
        }

        public override bool Equals(object obj)
        {
            bool returnValue = false;

            if (obj != null)
            {
                GeoLocation location = obj as GeoLocation;
                if (location != null)
                {
                    // All five blocks are compared, so two locations that differ only in states
                    // are not equal.
                    if (this.CountryFlag1 == location.CountryFlag1 &&
                        this.CountryFlag2 == location.CountryFlag2 &&
                        this.CountryFlag3 == location.CountryFlag3 &&
                        this.CountryFlag4 == location.CountryFlag4 &&
                        this.StateFlag1 == location.StateFlag1)
                        returnValue = true;
                }
            }
            return returnValue;
        }

        public override int GetHashCode()
        {
            // The hash comes from the same five flags that Equals compares, so equal locations
            // hash alike.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + CountryFlag1.GetHashCode();
                hash = hash * 31 + CountryFlag2.GetHashCode();
                hash = hash * 31 + CountryFlag3.GetHashCode();
                hash = hash * 31 + CountryFlag4.GetHashCode();
                hash = hash * 31 + StateFlag1.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Static method to determine whether the supplied arguments represent the world location
        /// </summary>
        /// <param name="countryFlag1"></param>
        /// <param name="countryFlag2"></param>
        /// <param name="countryFlag3"></param>
        /// <param name="countryFlag4"></param>
        /// <returns></returns>
        public static bool IsWorld(Int64 countryFlag1, Int64 countryFlag2, Int64 countryFlag3, Int64 countryFlag4)
        {
            bool returnValue = false;
            // Only an exact match with MaxFlag counts as the world; the state block is not
            // considered, and a value of -1 with every bit set does not match.
            if (countryFlag1 == GeoLocation.MaxFlag && countryFlag2 == GeoLocation.MaxFlag && countryFlag3 == GeoLocation.MaxFlag && countryFlag4 == GeoLocation.MaxFlag)
                returnValue = true;

            return returnValue;
        }
    }
}
