using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating links between exhibition categories and exhibition
    /// vendors; the links can be removed per exhibition or per site, so delete them before their
    /// categories or vendors.
    /// </summary>
    public interface IExhibitionCategoryToExhibitionVendorDao : IDao<ExhibitionCategoryToExhibitionVendor>
    {
        /// <summary>
        /// Gets the exhibition category to exhibition vendors by exhibition vendor id.
        /// </summary>
        /// <param name="exhibitionVendorId">Id of the exhibition vendor.</param>
        /// <returns>Collection of ExhibitionCategoryToExhibition Vendors.</returns>
        ExhibitionCategoryToExhibitionVendorCollection GetExhibitionCategoryToExhibitionVendorsByExhibitionVendorId(int exhibitionVendorId);

        /// <summary>
        /// Gets the exhibition category to exhibition vendors by exhibition category id.
        /// </summary>
        /// <param name="exhibitionCategoryId">Id of the exhibition category.</param>
        /// <returns>Collection of ExhibitionCategoryToExhibition Vendors.</returns>
        ExhibitionCategoryToExhibitionVendorCollection GetExhibitionCategoryToExhibitionVendorsByExhibitionCategoryId(int exhibitionCategoryId);

        /// <summary>
        /// Deletes the exhibition category to exhibition vendors by exhibition id.
        /// </summary>
        /// <param name="exhibitionId">Id of exhibition.</param>
        void DeleteExhibitionCategoryToExhibitionVendorsByExhibitionId(int exhibitionId);

        /// <summary>
        /// Deletes the exhibition category to exhibition vendor by site id.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        void DeleteExhibitionCategoryToExhibitionVendorBySiteId(int siteId);
    }
}
