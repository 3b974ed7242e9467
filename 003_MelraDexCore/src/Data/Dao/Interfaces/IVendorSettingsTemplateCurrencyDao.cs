using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data Access Layer for vendor settings template currencies, read by vendor and a delimited
	/// list of category ids or by template, and deleted per site.
	/// </summary>
	public interface IVendorSettingsTemplateCurrencyDao : IDao<VendorSettingsTemplateCurrency>
	{

		/// <summary>
		/// Gets the vendor settings template currency by category and vendor id.
		/// </summary>
		/// <param name="vendorId">The vendor id.</param>
		/// <param name="categoryIdList">The category id's.</param>
		/// <returns></returns>
		VendorSettingsTemplateCurrencyCollection GetVendorSettingsTemplateCurrencyByCategoryAndVendorId(int vendorId, string categoryIdList);

		/// <summary>
		/// Gets the vendor settings template currency by vendor settings template id.
		/// </summary>
		/// <param name="vendorSettingsTemplateId">The vendor settings template id.</param>
		/// <returns></returns>
		VendorSettingsTemplateCurrencyCollection GetVendorSettingsTemplateCurrencyByVendorSettingsTemplateId(int vendorSettingsTemplateId);

        /// <summary>
        /// Deletes the vendor settings template currency location by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
		void DeleteVendorSettingsTemplateCurrencyLocationBySiteId(int siteId);
	}
}
