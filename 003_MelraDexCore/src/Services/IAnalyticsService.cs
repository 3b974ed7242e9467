/*
 * Analytics data access: site-wide deletes, page view and click-through reads by vendor or by
 * content over a date range, and saves of single records.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    public interface IAnalyticsService
    {
        void DeleteContentPageViewListBySiteId(int siteId);

        void DeletePageClickThroughBySiteId(int siteId);

        #region ContentPageView

        /// <summary>
        /// Vendor reads take required DateTime bounds, unlike the content read below.
        /// </summary>
        ContentPageViewCollection GetContentPageViewListByVendorAndDateRange(int vendorId, DateTime fromDate,
                                                                             DateTime toDate);
        #endregion

        #region ContentPageView

        /// <summary>
        /// Both bounds are DateTime? here, so callers may pass null for either end of the range.
        /// </summary>
        ContentPageViewCollection GetContentPageViewListContentTypeContentIdDateRange(
            ContentType contentType, int contentId, DateTime? fromDate, DateTime? toDate);

        #endregion

        #region PageClickThrough

        PageClickThroughCollection GetPageClickThroughListByVendorAndDateRange(int vendorId,
                                                                               DateTime fromDate, DateTime toDate);

        void SaveContentPageView(ContentPageView contentPageView);

        void SavePageClickThrough(PageClickThrough pageClickThrough);

        #endregion
    }
}
