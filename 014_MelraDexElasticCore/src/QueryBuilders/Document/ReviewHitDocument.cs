/*
 * Holds review aggregation buckets from the "items" key, the same shape as
 * ProductVendorHitDocument.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ReviewHitDocument
    {
        [JsonProperty(PropertyName = "items")]
        public List<AggregationBucketDocument> Buckets { get; set; }
    }
}
