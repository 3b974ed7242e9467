/*
 * Declares PageClickThrough access over IDao: the click-throughs of a vendor within a date range,
 * and a site-wide delete.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IPageClickThroughDao: IDao<PageClickThrough>
    {
        MelraDex.Core.Data.Collections.PageClickThroughCollection 
            GetPageClickThroughListByVendorAndDateRange(int vendorId, System.DateTime fromDate, System.DateTime toDate);

        void DeletePageClickThroughList(int siteId);
    }
}
