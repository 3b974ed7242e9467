using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Exposes methods to perform operations on currencies table.
    /// </summary>
    public interface ICurrencyDao : IDao<Currency>
    {
        /// <summary>
        /// Gets the list of all currencies.
        /// </summary>
        /// <returns>The list of all currencies.</returns>
        CurrencyCollection GetCurrencyCollection();

        /// <summary>
        /// Gets the list of all currencies for a specified country.
        /// </summary>
        /// <param name="countryId">The id of the country for which associated currencies are to be retrieved.</param>
        /// <returns>Gets the list of all currencies for a specified country.</returns>
        CurrencyCollection GetCurrencyCollection(int countryId);

        /// <summary>
        /// Gets the list of currencies for the given cuntry ids.
        /// </summary>
        /// <param name="countryIds">The comma separated ids of the countries for which currencies are to be retrieved.</param>
        /// <returns>The list of currencies for the given cuntry ids.</returns>
        CurrencyCollection GetCurrencyCollection(string countryIds);

        /// <summary>
        /// Gets the default currency.
        /// </summary>
        /// <returns>The default currency.</returns>
        Currency GetDefaultCurrency();

        /// <summary>
        /// Gets the product price currency by content type id and content id.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <returns>The product price currency by content type id and content id.</returns>
        CurrencyCollection GetProductPriceCurrencyByContentTypeContentId(ContentType contentType, int contentId);

        /// <summary>
        /// Returns at most limit currencies flagged as modified; the flag stays set until
        /// UpdateModifiedStatusOfCurrencies resets it.
        /// </summary>
        CurrencyCollection GetUpdatedCurrencies(int limit);

        /// <summary>
        /// Sets the modified flag for the currencies in the delimited id string; pass false after
        /// processing so the currencies leave the pending set.
        /// </summary>
        void UpdateModifiedStatusOfCurrencies(string currencyIds, bool contentModified);
    }
}
