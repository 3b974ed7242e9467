/*
 * Plain property bag for an article record with no behaviour. It does not derive from
 * BaseElasticModel, so it declares its own ContentId and has no SiteId.
 */
using System;

namespace MelraDex.Core.ElasticModels
{
    public class ElasticArticleModel
    {
        public long ContentId { get; set; }
        public string FixedUrl { get; set; }
        public string DisplayName { get; set; }
        public DateTime PublishedDate { get; set; }
        public string ArticleShortTitle { get; set; }
        public string ArticleSynopsis { get; set; }
        public string ContentName { get; set; }
        /// <summary>
        /// Ids and names are kept apart: ArticleVendorIds and ArticleProductIds each hold a single
        /// long, while ArticleVendors and ArticleProducts are strings.
        /// </summary>
        public long ArticleVendorIds { get; set; }
        public string ArticleVendors { get; set; }
        public string VendorKeywords { get; set; }
        public string ArticleProducts { get; set; }
        public long ArticleProductIds { get; set; }
        public long Countries { get; set; }
        public long ArticleSearchOptions { get; set; }
        public long ArticleCategories { get; set; }
        public string ArticleThumbnailImageCode { get; set; }
        public long ArticleFeaturedIdentifier { get; set; }
        public long ArticleTemplateId { get; set; }
        public string ArticleTags { get; set; }
        public Boolean ArticleOpenNewWindow { get; set; }
        public long ArticleViewsWeekly { get; set; }
        public long ArticleViewsAllTime { get; set; }
        public long ArticleCommentCount { get; set; }
        public bool ArticleIsCrossPosted { get; set; }        
    }
}
