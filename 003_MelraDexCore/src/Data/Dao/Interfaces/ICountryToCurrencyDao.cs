using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="CountryToCurrency" /> objects.
    /// </summary>
    public interface ICountryToCurrencyDao : IDao<CountryToCurrency>
    {
        /// <summary>
        /// Gets the list of all country to currencies for a particular country id.
        /// </summary>
        /// <param name="countryId">The id of the country for which currencies are to be retrieved.</param>
        /// <returns>The list of all country to currencies for a particular country id.</returns>
        CountryToCurrencyCollection GetCountryToCurrency(int countryId);

        /// <summary>
        /// Gets the country to currency for specified country and currency Id.
        /// </summary>
        /// <param name="countryId">The id of the country ine the mapping.</param>
        /// <param name="currencyId">The id of the currency in the mapping.</param>
        /// <returns>The country to currency for specified country and currency Id.</returns>
        CountryToCurrency GetCountryToCurrency(int countryId, int currencyId);

        /// <summary>
        /// Gets the primary currency to country mapping for a specified country.
        /// </summary>
        /// <param name="countryId">The id of the country to be retrieved.</param>
        /// <returns>The primary currency to country mapping for a specified country.</returns>
        CountryToCurrency GetPrimaryCountryCurrency(int countryId);

        /// <summary>
        /// Gets the country to currency by currency id.
        /// </summary>
        /// <param name="currencyId">The currency id.</param>
        /// <returns>The country to currency by currency id.</returns>
        CountryToCurrencyCollection GetCountryToCurrencyByCurrencyId(int currencyId);
    }
}
