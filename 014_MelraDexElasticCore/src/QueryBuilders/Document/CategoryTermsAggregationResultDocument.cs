/*
 * Holds one terms-aggregation response: category product hits plus aggregation results, each keyed
 * by its JSON property name under "Aggregations" and holding a bucket list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class CategoryTermsAggregationResultDocument : BaseGeneralResultDocument
    {
        [JsonProperty(PropertyName = "Hits")]
        public CategoryProductHitsDocument Hits { get; set; }

        [JsonProperty(PropertyName = "Aggregations")]
        public Dictionary<string, ProgressiveFilterHitDocument> Aggregations { get; set; }
    }
}
