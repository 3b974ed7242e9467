#region

using System.Collections.Generic;
using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    /// <summary>
    /// Article source returned in search hits; it holds a subset of the indexed fields with
    /// different nested types.
    /// </summary>
    public class ArticleFieldsDocument
    {
        #region Public Properties

        #region *Article

        [JsonProperty(PropertyName = "article_type")]
        public ArticleTypeDocument ArticleType { get; set; }

        [JsonProperty(PropertyName = "display_name")]
        public string Name { get; set; }

        /// <summary>
        /// Read as a string, although the indexed field is an int.
        /// </summary>
        [JsonProperty(PropertyName = "published_date")]
        public string Date { get; set; }

        [JsonProperty(PropertyName = "synopsis")]
        public string Synopsis { get; set; }

        [JsonProperty(PropertyName = "short_title")]
        public string ShortTitle { get; set; }

        [JsonProperty(PropertyName = "thumbnail_image_code")]
        public string ThumbnailImageCode { get; set; }

        [JsonProperty(PropertyName = "featured_id")]
        public int FeaturedIdentifier { get; set; }

        [JsonProperty(PropertyName = "open_new_window")]
        public bool OpenInNewWindow { get; set; }

        #endregion

        #region *Information

        [JsonProperty(PropertyName = "site_id")]
        public int SiteId { get; set; }

        [JsonProperty(PropertyName = "custom_properties")]
        public List<ArticleCustomPropertyDocument> CustomProperties { get; set; }

        [JsonProperty(PropertyName = "authors")]
        public List<ArticleAuthorDocument> Authors { get; set; }

        [JsonProperty(PropertyName = "sections")]
        public List<ArticleSectionDocument> Sections { get; set; }

        #endregion

        [JsonProperty(PropertyName = "fixed_url")]
        public string FixedUrl { get; set; }

        /// <summary>
        /// Give information about the article for which countries need to be ignored.
        /// </summary>
        [JsonProperty(PropertyName = "flag_1")]
        public long Flag1 { get; set; }

        /// <summary>
        /// Give information about the article for which countries need to be ignored.
        /// </summary>
        [JsonProperty(PropertyName = "flag_2")]
        public long Flag2 { get; set; }

        /// <summary>
        /// Give information about the article for which countries need to be ignored.
        /// </summary>
        [JsonProperty(PropertyName = "flag_3")]
        public long Flag3 { get; set; }

        /// <summary>
        /// Give information about the article for which countries need to be ignored.
        /// </summary>
        [JsonProperty(PropertyName = "flag_4")]
        public long Flag4 { get; set; }

        #endregion
    }
}
