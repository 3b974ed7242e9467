/*
 * Holds one filter aggregation's buckets from the capitalised "Items" key; on reading, Json.NET
 * also matches "items" regardless of case.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ProgressiveFilterHitDocument
    {
        [JsonProperty(PropertyName = "Items")]
        public List<AggregationBucketDocument> Buckets { get; set; }
    }
}
