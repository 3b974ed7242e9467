using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentPageViewSummary" /> objects.
    /// </summary>
    public interface IContentPageViewSummaryDao : IDao<ContentPageViewSummary>
    {
        /// <summary>
        /// Deletes summaries of the given type for a site, or for all sites when siteId is null, at
        /// most batchSize rows per call, which keeps each delete small.
        /// </summary>
        void DeleteContentViewSummaries(int? siteId, ContentPageViewSummaryType summaryType, int batchSize);

        /// <summary>
        /// Gets the content page view count summary for given SiteId, ContentTypeId and ContentId
        /// </summary>
        /// <param name="siteId">Id of Site</param>
        /// <param name="contentType">Type of Content. Example: Article, Product, Category</param>
        /// <param name="contentId">Id of the content</param>
        /// <param name="summaryType">Period type like Daily or Monthly</param>
        /// <returns>Returns Summary type objects (Example: ContentPageViewSummary)</returns>
        ContentPageViewSummary GetContentViewSummary(int siteId, ContentType contentType, int contentId, ContentPageViewSummaryType summaryType);

        /// <summary>
        /// Gets the content page view summaries for given ContentTypeId and ContentId across all sites
        /// </summary>
        /// <param name="contentType">Type of Content. Example: Article, Product, Category</param>
        /// <param name="contentId">Id of the content</param>
        /// <param name="summaryType">Period type like Daily or Monthly</param>
        /// <returns>Returns Summary type objects (Example: ContentPageViewSummary)</returns>
        ContentPageViewSummaryCollection GetContentViewSummaries(ContentType contentType, int contentId, ContentPageViewSummaryType summaryType);

        /// <summary>
        /// Deletes content page view summaries for specified site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteContentViewSummaryListBySiteId(int siteId);

        /// <summary>
        /// Updates the content views summary based on the content page view.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="minContentPageViewId">The minimum content page view identifier.</param>
        /// <param name="maxContentPageViewId">The maximum content page view identifier.</param>
        /// <param name="summaryType">Type of the summary.</param>
        /// <param name="batchSize">The batch size.</param>
        /// <returns>Returns the total content page views summaries processed.</returns>
        int UpdateContentViewSummaryList(int siteId, int minContentPageViewId, int maxContentPageViewId, ContentPageViewSummaryType summaryType, int batchSize);

        /// <summary>
        /// Updates the content views summary based on the content page view.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="minContentPageViewId">Minimum content page view identifier.</param>
        /// <param name="maxContentPageViewId">The maximum content page view identifier.</param>
        /// <param name="batchSize">The batch size.</param>
        /// <returns>Returns the total content page views summaries processed.</returns>
        int UpdateAllTimeContentViewSummaryList(int siteId, int minContentPageViewId, int maxContentPageViewId, int batchSize);

        /// <summary>
        /// Gets the last updated content view summary.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="summaryType">The type of summary.</param>
        /// <returns>Returns the last updated content view summary.</returns>
        ContentPageViewSummary GetLastUpdatedContentViewSummary(int siteId, ContentPageViewSummaryType summaryType);

        /// <summary>
        /// Returns summaries keyed by content id for the ids in the delimited string; content with
        /// no summary of the given type is absent from the dictionary, so look keys up with
        /// TryGetValue.
        /// </summary>
        Dictionary<int, ContentPageViewSummary> GetContentViewsOfContentIds(string contentIds, ContentPageViewSummaryType summaryType, ContentType contentType);
    }
}
