/*
 * Shape of an article as written to the index. BaseDocument supplies the site, content id, URL and
 * name fields. This class adds article text, type, embedded related entities, id lists, counters
 * and flags, each bound by its JsonProperty attribute to a snake_case JSON key.
 */
#region

using System.Collections.Generic;
using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    /// <summary>
    /// Because the class inherits from BaseDocument, the serialized object carries site_id,
    /// content_id, fixed_url, name and display_name next to the keys declared here.
    /// </summary>
    [JsonObject]
    public class ArticleDocument : BaseDocument
    {
        #region Properties

        [JsonProperty(PropertyName = "synopsis")]
        public string Synopsis { get; set; }

        [JsonProperty(PropertyName = "short_title")]
        public string ShortTitle { get; set; }

        #region *Article Information

        [JsonProperty(PropertyName = "article_type")]
        public ArticleTypeDocument ArticleType { get; set; }

        #endregion

        #region *Information

        /// <summary>
        /// Related entities are embedded as whole documents rather than as ids. Under Json.NET's
        /// default settings, a null list is written as JSON null, not left out.
        /// </summary>
        [JsonProperty(PropertyName = "custom_properties")]
        public List<CustomPropertyDocument> CustomProperties { get; set; }

        [JsonProperty(PropertyName = "sections")]
        public List<SectionDocument> Sections { get; set; }

        [JsonProperty(PropertyName = "authors")]
        public List<AuthorDocument> Authors { get; set; }

        /// <summary>
        /// Vendor data is held three ways: integer ids here, names in Vendors and keywords in
        /// VendorKeywords. Nothing in this class ties their order or length together.
        /// </summary>
        [JsonProperty(PropertyName = "vendor_ids")]
        public List<int> VendorIds { get; set; }

        [JsonProperty(PropertyName = "vendors")]
        public List<string> Vendors { get; set; }

        [JsonProperty(PropertyName = "vendor_keywords")]
        public List<string> VendorKeywords { get; set; }

        [JsonProperty(PropertyName = "search_options")]
        public List<int> SearchOptions { get; set; }

        /// <summary>
        /// Json.NET writes dictionary keys as JSON property names, so integer ids become strings,
        /// for example {"12": "name"}, and are parsed back to int when read.
        /// </summary>
        [JsonProperty(PropertyName = "search_groups")]
        public Dictionary<int, string> SearchGroups { get; set; }

        /// <summary>
        /// Keys are handled the same way as in SearchGroups, and each value is a JSON array, so
        /// group 5 with options 10 and 11 is written as {"5": [10, 11]}.
        /// </summary>
        [JsonProperty(PropertyName = "grouped_options")]
        public Dictionary<int, List<int>> GroupedOptions { get; set; }

        [JsonProperty(PropertyName = "categories")]
        public List<int> Categories { get; set; }

        [JsonProperty(PropertyName = "thumbnail_image_code")]
        public string ThumbnailImageCode { get; set; }

        [JsonProperty(PropertyName = "featured_id")]
        public int FeaturedId { get; set; }

        /// <summary>
        /// The key is spelled "template_Id" with a capital I. Elasticsearch field names are
        /// case-sensitive, so any query must use this exact spelling.
        /// </summary>
        [JsonProperty(PropertyName = "template_Id")]
        public int TemplateId { get; set; }

        [JsonProperty(PropertyName = "tags")]
        public List<string> Tags { get; set; }

        /// <summary>
        /// The view and comment counters are plain ints, so an unset counter is written as 0 rather
        /// than left out.
        /// </summary>
        [JsonProperty(PropertyName = "views_weekly")]
        public int WeeklyViews { get; set; }

        [JsonProperty(PropertyName = "views_all_time")]
        public int AllTimeViews { get; set; }

        [JsonProperty(PropertyName = "comment_count")]
        public int CommentCount { get; set; }

        [JsonProperty(PropertyName = "open_new_window")]
        public bool OpenNewWindow { get; set; }

        [JsonProperty(PropertyName = "is_cross_posted")]
        public bool IsCrossPosted { get; set; }

        /// <summary>
        /// Products are split the same way as vendors: names go under "products" and ids under
        /// "product_ids".
        /// </summary>
        [JsonProperty(PropertyName = "products")]
        public List<string> ArticleProducts { get; set; }

        [JsonProperty(PropertyName = "product_ids")]
        public List<int> ArticleProductIds { get; set; }

        [JsonProperty(PropertyName = "countries")]
        public List<int> Countries { get; set; }

        /// <summary>
        /// Phase two has changed the way articles are indexed.  We are now indexing a second article
        /// context representing all enabled articles regardless of publish date.
        /// </summary>
        [JsonProperty(PropertyName = "published_date")]
        public int PublishedDate { get; set; }

        #endregion

        #endregion
    }
}
