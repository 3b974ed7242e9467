using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data Access Layer that manages records in the Url table, looked up by name, by id list or by
	/// product and location.
	/// </summary>
	public interface IUrlDao : IDao<Url>
	{
		/// <summary>
		/// Deletes all records from the Url table.
		/// </summary>
		void DeleteUrlList ();

		/// <summary>
		/// Gets the Url by url name.
		/// </summary>
		/// <param name="urlText">Name of the URL.</param>
		/// <returns>The URL.</returns>
		Url GetUrlByUrlName(string urlText);

        /// <summary>
        /// Gets the urls by url ids.
        /// </summary>
        /// <param name="urlIds">The Url ids.</param>
        /// <returns>The url collection.</returns>
        UrlCollection GetUrls(string urlIds);


        /// <summary>
        /// Gets the product URL.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="location">The geolocation.</param>
        /// <returns></returns>
        Url GetProductUrl(int productId, GeoLocation location);
	}
}
