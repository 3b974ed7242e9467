/*
 * Holds one category product search response: hit metadata and aggregations read from JSON, plus
 * request times and query strings for an all-products request and a featured-products request.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class CategoryProductResultDocument : BaseGeneralResultDocument
    {
        [JsonProperty(PropertyName = "HitsMetadata")]
        public CategoryProductHitsDocument Hits { get; set; }

        [JsonProperty(PropertyName = "aggregations")]
        public CategoryProductAggregationsDocument Aggregations { get; set; }

        public int AllProductsRequestTime { get; set; }

        /// <summary>
        /// Nullable, unlike AllProductsRequestTime, so it can hold no value instead of zero.
        /// </summary>
        public int? FeaturedProductsRequestTime { get; set; }

        public string AllProductsQuery { get; set; }

        public string FeaturedProductsQuery { get; set; }
    }
}
