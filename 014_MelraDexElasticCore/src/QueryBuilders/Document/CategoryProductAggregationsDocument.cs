/*
 * Groups three aggregation results from one response, product ids, vendors and reviews, each read
 * from its own JSON key into its own bucket-holding type.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class CategoryProductAggregationsDocument
    {
        [JsonProperty(PropertyName = "productids")]
        public CategoryProductAggregationHitDocument Hit { get; set; }

        [JsonProperty(PropertyName = "vendors")]
        public ProductVendorHitDocument Vendors { get; set; }

        [JsonProperty(PropertyName = "reviews")]
        public ReviewHitDocument Reviews { get; set; }
    }
}
