/*
 * Aggregation bucket carrying the same integer key and doc_count as AggregationBucketDocument,
 * plus a nested statistics object.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class AggregationBucketWithScoreDocument
    {
        #region Public Properties

        /// <summary>
        ///     Term
        /// </summary>
        [JsonProperty(PropertyName = "key")]
        public int Term { get; set; }

        /// <summary>
        ///     Num of results found
        /// </summary>
        [JsonProperty(PropertyName = "doc_count")]
        public int Count { get; set; }

        /// <summary>
        /// Filled from the bucket's "category_stats" sub-aggregation. It stays null when the
        /// response has no such entry.
        /// </summary>
        [JsonProperty(PropertyName = "category_stats")]
        public CategoryStatsDocument CategoryStats { get; set; }

        #endregion
    }
}
