using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating ExhibitionVendor objects. Some lists page by start and end
    /// index and others by page index and page size, so check which pair a method takes.
    /// </summary>
    public interface IExhibitionVendorDao : IDao<ExhibitionVendor>
    {
        /// <summary>
        /// Gets the exhibition vendors by exhibition category id.
        /// </summary>
        /// <param name="exhibitionCategoryId">Id of exhibitionCategory.</param>
        /// <returns>Collection of Exhibition Vendor.</returns>
        ExhibitionVendorCollection GetExhibitionVendorsByExhibitionCategoryIdList(int exhibitionCategoryId);

        /// <summary>
        /// Gets the exhibition vendors by category id page index and page size. Generally used for paging.
        /// </summary>
        /// <param name="exhibitionCategoryId">Id of exhibitionCategory.</param>
        /// <param name="pageIndex">Page index of the page.</param>
        /// <param name="pageSize">Page size with which data is sorted.</param>
        /// <returns>Collection of Exhibition Vendor.</returns>
        ExhibitionVendorCollection GetExhibitionVendorsByExhibitionCategoryIdPageIndexPageSizeList(int exhibitionCategoryId, int pageIndex, int pageSize);

        /// <summary>
        /// Deletes the exhibition vendor by site id.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        void DeleteExhibitionVendorBySiteId(int siteId);

        /// <summary>
        /// Gets the exhibition vendors by exhibition id page.
        /// </summary>
        /// <param name="exhibitionId">Id of the exhibition.</param>
        /// <param name="startIndex">Start index of the page.</param>
        /// <param name="endIndex">End index of the page.</param>
        /// <returns>Collection of Exhibition Vendor.</returns>
        ExhibitionVendorCollection GetExhibitionVendorsByExhibitionIdPage(int exhibitionId, int startIndex, int endIndex);

        /// <summary>
        /// Gets the exhibition vendor by article.
        /// </summary>
        /// <param name="articleId">Id of the article.</param>
        /// <returns>The instance Exhibition Vendor.</returns>
        ExhibitionVendor GetExhibitionVendorByArticle(int articleId);

        /// <summary>
        /// Gets the exhibition vendors by exhibition id.
        /// </summary>
        /// <param name="exhibitionId">Id of the exhibition.</param>
        /// <returns>Collection of Exhibition.</returns>
        ExhibitionVendorCollection GetExhibitionVendorsByExhibitionId(int exhibitionId);

        /// <summary>
        /// Gets the exhibition vendors by vendor ids.
        /// </summary>
        /// <param name="vendorIds">Id of the vendors.</param>
        /// <returns>Collection of exhibition vendors.</returns>
        ExhibitionVendorCollection GetExhibitionVendorsByVendorIds(string vendorIds);

        /// <summary>
        /// Restores a previously deleted exhibition vendor from the given entity rather than
        /// inserting a new one.
        /// </summary>
        void RestoreExhibitionVendor(ExhibitionVendor exhibitionVendor);
    }
}
