/*
 * Aggregations wrapper whose "categories" entry is deserialized as buckets that each carry
 * statistics.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class CategoryAggregationsWithScoresDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "categories")]
        public CategoryAggregationWithScoresHitDocument Hit { get; set; }

        #endregion
    }
}
