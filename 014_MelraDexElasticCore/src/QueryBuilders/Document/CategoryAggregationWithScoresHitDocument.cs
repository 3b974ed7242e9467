/*
 * Same as CategoryAggregationHitDocument, except that each bucket also carries the nested
 * "category_stats" statistics object.
 */
#region

using System.Collections.Generic;
using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class CategoryAggregationWithScoresHitDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "buckets")]
        public List<AggregationBucketWithScoreDocument> Buckets { get; set; }

        #endregion
    }
}
