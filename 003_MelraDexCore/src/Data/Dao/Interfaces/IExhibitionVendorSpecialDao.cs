using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating ExhibitionVendorSpecial objects; paging takes a page index
    /// and page size, not start and end indices.
    /// </summary>
    public interface IExhibitionVendorSpecialDao : IDao<ExhibitionVendorSpecial>
    {
        /// <summary>
        /// Gets the exhibition vendor specials by exhibition id vendor id page index and page size. Generally used for paging.
        /// </summary>
        /// <param name="exhibitionVendorId">Id of the exhibition vendor</param>
        /// <param name="pageIndex">Page index of the page.</param>
        /// <param name="pageSize">Page size with which data is sorted.</param>
        /// <returns>Collection of Exhibition Vendor Specials.</returns>
        ExhibitionVendorSpecialCollection GetExhibitionVendorSpecialsByExhibitionVendorIdPageIndexPageSizeList(int exhibitionVendorId, int pageIndex, int pageSize);

        /// <summary>
        /// Gets the exhibition vendor specials by exhibition vendor id.
        /// </summary>
        /// <param name="exhibitionVendorId">Id of the exhibition vendor.</param>
        /// <returns>Collection of Exhibition Special.</returns>
        ExhibitionVendorSpecialCollection GetExhibitionVendorSpecialsByExhibitionVendorIdList(int exhibitionVendorId);

        /// <summary>
        /// Deletes the exhibition vendor special by site id.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        void DeleteExhibitionVendorSpecialBySiteId(int siteId);
    }
}
