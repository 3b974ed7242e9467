/*
 * Holds vendor aggregation buckets read from the lowercase "items" key, not "buckets".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ProductVendorHitDocument
    {
        [JsonProperty(PropertyName = "items")]
        public List<AggregationBucketDocument> Buckets { get; set; }
    }
}
