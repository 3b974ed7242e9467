/*
 * Holds the term buckets of one aggregation result, read from the JSON "buckets" array.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class CategoryProductAggregationHitDocument
    {
        [JsonProperty(PropertyName = "buckets")]
        public List<AggregationBucketDocument> Terms { get; set; }
    }
}
