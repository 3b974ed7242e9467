/*
 * Maps the stored fields of one category product hit from snake_case JSON keys, covering names,
 * URLs, ranking numbers, flags and nested vendor, specification and article data. The types hold
 * data only; nothing here computes or checks values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class CategoryProductFieldsDocument
    {
        [JsonProperty(PropertyName = "display_name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "fixed_url")]
        public string FixedUrl { get; set; }

        /// <summary>
        /// Rank is an int while RankWeight and SearchRank are doubles, so only the latter two can
        /// hold fractional values.
        /// </summary>
        [JsonProperty(PropertyName = "rank")]
        public int Rank { get; set; }

        [JsonProperty(PropertyName = "rank_weight")]
        public double RankWeight { get; set; }

        [JsonProperty(PropertyName = "search_rank")]
        public double SearchRank { get; set; }

        [JsonProperty(PropertyName = "content_id")]
        public int ContentId { get; set; }

        [JsonProperty(PropertyName = "catalog")]
        public string Catalog { get; set; }

        [JsonProperty(PropertyName = "has_image")]
        public bool HasImage { get; set; }

        [JsonProperty(PropertyName = "completeness")]
        public int Completeness { get; set; }

        [JsonProperty(PropertyName = "business_value")]
        public int BusinessValue { get; set; }

        [JsonProperty(PropertyName = "manufacturer_id")]
        public int ManufacturerId { get; set; }

        [JsonProperty(PropertyName = "vendors")]
        public List<ProductVendorDocument> Vendors { get; set; }

        /// <summary>
        /// The JSON key "specifications" fills BoostedSpecifications. Specifications below has no
        /// attribute, so Json.NET uses its C# name. On reading, an exact key match wins over a
        /// case-insensitive one, so "specifications" goes here and "Specifications" goes below.
        /// </summary>
        [JsonProperty(PropertyName = "specifications")]
        public BoostedSpecificationTypeDocument BoostedSpecifications { get; set; }

        public SpecificationTypeDocument Specifications { get; set; }

        [JsonProperty(PropertyName = "articles")]
        public List<ProductArticleDocument> Articles { get; set; }
    }
}
