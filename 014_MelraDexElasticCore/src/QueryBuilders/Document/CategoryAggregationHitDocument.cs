/*
 * Reads a terms-style aggregation result whose "buckets" array becomes a list of
 * AggregationBucketDocument, each holding an integer key and its count.
 */
#region

using System.Collections.Generic;
using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class CategoryAggregationHitDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "buckets")]
        public List<AggregationBucketDocument> Buckets { get; set; }

        #endregion
    }
}
