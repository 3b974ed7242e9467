using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data Access Layer linking vendor settings templates to categories; a category and template
	/// pair identifies one record.
	/// </summary>
	public interface IVendorSettingsTemplateCategoryDao : IDao<VendorSettingsTemplateCategory>
	{
		/// <summary>
		/// Gets the vendor settings template category.
		/// </summary>
		/// <param name="categoryId">The category id.</param>
		/// <param name="vendorSettingsTemplateId">The vendor settings template id.</param>
		/// <returns></returns>
		VendorSettingsTemplateCategory GetVendorSettingsTemplateCategory(int categoryId, int vendorSettingsTemplateId);

		/// <summary>
		/// Gets the vendor settings template categories.
		/// </summary>
		/// <param name="templateId">The template id.</param>
		/// <returns></returns>
		VendorSettingsTemplateCategoryCollection GetVendorSettingsTemplateCategories(int templateId);

        /// <summary>
        /// Deletes the vendor settings template categories by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
		void DeleteVendorSettingsTemplateCategoriesBySiteId(int siteId);

	}
}
