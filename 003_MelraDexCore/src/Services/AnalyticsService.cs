using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Service that records and reads page views and click-throughs, and clears them when a site is
    /// reset.
    /// </summary>
    public class AnalyticsService : ServiceBase, IAnalyticsService
    {

        /// <summary>
        /// Save method for ContentPageView entity
        /// </summary>
        /// <param name="contentPageView"></param>
        public void SaveContentPageView(ContentPageView contentPageView)
        {
            DaoFactory.CreateDao<IContentPageViewDao>().Save(contentPageView);
        }

        /// <summary>
        /// Save method for PageClickThrough entity
        /// </summary>
        /// <param name="pageClickThrough"></param>
        public void SavePageClickThrough(PageClickThrough pageClickThrough)
        {
            DaoFactory.CreateDao<IPageClickThroughDao>().Save(pageClickThrough);
        }

        /// <summary>
        /// Get the ContentPageView entries for the given vendor and date range.
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="fromDate">From date</param>
        /// <param name="toDate">To date</param>
        /// <returns>Collection of ContentPageView entities</returns>
        public ContentPageViewCollection GetContentPageViewListByVendorAndDateRange(int vendorId, DateTime fromDate, DateTime toDate)
        {
            // Both dates are required here; whether the range includes its ends is decided by the
            // data layer.
            return DaoFactory.CreateDao<IContentPageViewDao>().GetContentPageViewListByVendorAndDateRange(vendorId, fromDate, toDate);
        }

        /// <summary>
        /// Get the list of Content Page Views for the given content type and id.
        /// </summary>
        /// <param name="contentType">Content Type</param>
        /// <param name="contentId">Content Id</param>
        /// <param name="fromDate">From Date</param>
        /// <param name="toDate">To Date</param>
        /// <returns>Collection of content page views</returns>
        public ContentPageViewCollection GetContentPageViewListContentTypeContentIdDateRange(ContentType contentType, int contentId, DateTime? fromDate, DateTime? toDate)
        {
            // Unlike the vendor query, either date may be null; how a null bound is treated is
            // left to the data layer.
            return DaoFactory.CreateDao<IContentPageViewDao>().GetContentPageViewListContentTypeContentIdDateRange(contentType, contentId, fromDate, toDate);
        }

        /// <summary>
        /// Get the PageClickThrough entries for the given vendor and date range.
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="fromDate">From date</param>
        /// <param name="toDate">To date</param>
        /// <returns>Collection of PageClickThrough entities</returns>
        public PageClickThroughCollection GetPageClickThroughListByVendorAndDateRange(int vendorId, DateTime fromDate, DateTime toDate)
        {
            return DaoFactory.CreateDao<IPageClickThroughDao>().GetPageClickThroughListByVendorAndDateRange(vendorId, fromDate, toDate);
        }

        #region Methods for Site Reset

        /// <summary>
        /// Called by the site reset after ad slots are deleted and before ad types are deleted.
        /// </summary>
        public void DeletePageClickThroughBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IPageClickThroughDao>().DeletePageClickThroughList(siteId);
        }

        /// <summary>
        /// Called during the task and content reset before lifecycle changes, comments and content
        /// rows are removed.
        /// </summary>
        public void DeleteContentPageViewListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IContentPageViewDao>().DeleteContentPageViewListBySiteId(siteId);
        }

        /// <summary>
        /// Deletes summary rows, separate from the detailed page-view rows cleared by
        /// DeleteContentPageViewListBySiteId.
        /// </summary>
        public void DeletePageViewSummaries(int siteId)
        {
            DaoFactory.CreateDao<IContentPageViewSummaryDao>().DeleteContentViewSummaryListBySiteId(siteId);
        } 

        #endregion
    }
}
