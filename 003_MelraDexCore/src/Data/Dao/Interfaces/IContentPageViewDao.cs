using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentPageView" /> objects.
    /// </summary>
    public interface IContentPageViewDao : IDao<ContentPageView>
    {
        /// <summary>
        /// List of the matreial views based on date range along with vendor id
        /// </summary>
        /// <param name="vendorId">the vendor's id is passed to match with the content type while selecting material views</param>
        /// <param name="fromDate">from date is used to get the material views within date range</param>
        /// <param name="toDate">to date is used to get the material views within date range</param>
        /// <returns>list of the matreial views</returns>		
        ContentPageViewCollection GetContentPageViewListByVendorAndDateRange(int vendorId, DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Gets the content page views for specified contentType, content type id and date range.
        /// </summary>
        /// <param name="contentType">The content type id for which content page views are to be retrieved.</param>
        /// <param name="contentId">The content id for which content page views are to be retrieved.</param>
        /// <param name="fromDate">The start date of date range.</param>
        /// <param name="toDate">The end date of date range.</param>
        ContentPageViewCollection GetContentPageViewListContentTypeContentIdDateRange(ContentType contentType, int contentId, DateTime? fromDate, DateTime? toDate);

        /// <summary>
        /// Deletes content page views for specified site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteContentPageViewListBySiteId(int siteId);

        /// <summary>
        /// Gets content page counts in the given date range
        /// </summary>
        /// <param name="siteId">Id of the Site for which count is to be retrieved</param>
        /// <param name="summaryType">Summary Type</param>
        /// <param name="currentDate">Current Date</param>
        /// <param name="startIndex">Start Index</param>
        /// <param name="endIndex">End Index</param>
        /// <returns>Collection of Content Page View Counts</returns>
        ContentPageViewCountCollection GetContentPageViewCount(int? siteId, ContentPageViewSummaryType summaryType, DateTime currentDate, int startIndex, int endIndex);

        /// <summary>
        /// Gets content page counts starting from the given date
        /// </summary>
        /// <param name="siteId">Id of the Site for which count is to be retrieved</param>
        /// <param name="batchSize">Total records to be retrieved from DB</param>
        /// <param name="summaryStartTime">Summary start time.</param>
        /// <returns>Collection of Content Page View Counts</returns>
        ContentPageViewCountCollection GetNewContentViewCount(int? siteId, int batchSize, DateTime summaryStartTime);

        /// <summary>
        /// Deletes page views for the site, or across all sites when siteId is null, using
        /// createdDate as the cut-off; run it only after the views have been summarised, since the
        /// raw rows cannot be recovered.
        /// </summary>
        void DeleteContentPageViews(int? siteId, DateTime createdDate);

        /// <summary>
        /// Deletes page views recorded from the given addresses, passed as one delimited string, so
        /// that internal traffic is not counted in the statistics.
        /// </summary>
        void DeleteInternalContentPageViews(string ipAddressList);

        /// <summary>
        /// Returns a pair of page view ids bounding the views of the site between the two dates,
        /// used as the minimum and maximum ids for the batched count and summary calls.
        /// </summary>
        Tuple<int, int> GetContentPageViewBoundries(int siteId, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Counts page views of the site whose ids lie between the two bounds, at most batchSize
        /// rows per call; the bounds come from GetContentPageViewBoundries.
        /// </summary>
        ContentPageViewCountCollection GetContentPageViewCount(int siteId, int minContentPageViewId, int maxContentPageViewId, int batchSize);
    }
}
