using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Exposes methods to perform operations on country objects. 
    /// </summary>
    public interface ICountryDao : IDao<Country>
    {
        /// <summary>
        /// Gets the list of all countries.
        /// </summary>
        /// <returns>The list of all countries.</returns>
        CountryCollection GetCountryCollection();

        /// <summary>
        /// Gets the list of all countries for the given country ids.
        /// </summary>
        /// <param name="countryIds">The comma separated Ids of the countries to be fetched.</param>
        /// <returns>The list of all countries for the given country ids.</returns>
        CountryCollection GetCountryCollection(string countryIds);

        /// <summary>
        /// Gets the list of country like the given country name.
        /// </summary>
        /// <param name="countryName">The name of the country to be searched.</param>
        /// <returns>The list of countries for the supplied name.</returns>
        Country GetCountryLikeCountryName(string countryName);

        /// <summary>
        /// Gets the country by country ISO code.
        /// </summary>
        /// <param name="isoCode">The ISO code of the Country.</param>
        /// <returns>The country by country ISO code.</returns>
        Country GetCountryByIsoCode(string isoCode);

        /// <summary>
        /// Gets the countries associated to region.
        /// </summary>
        /// <param name="regionId">The region id.</param>
        /// <returns>The countries associated to region.</returns>
        CountryCollection GetCountries(int regionId);

        /// <summary>
        /// Gets only the countries marked enabled, whereas GetCountryCollection returns all of
        /// them.
        /// </summary>
        CountryCollection GetEnabledCountryCollection();

        /// <summary>
        /// Returns at most limit countries flagged as modified, for batch processing; reset the
        /// flag with UpdateModifiedStatusOfCounties afterwards, or the next call returns them
        /// again.
        /// </summary>
        CountryCollection GetUpdatedCountries(int limit);
        /// <summary>
        /// Sets the modified flag for the countries in the delimited id string; pass false once a
        /// batch is processed.
        /// </summary>
        void UpdateModifiedStatusOfCounties(string countryIds, bool contentModified);
    }
}
