/*
 * Target for one aggregation bucket when reading a search response: Json.NET puts the "key" value
 * into the integer Term and "doc_count" into Count.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class AggregationBucketDocument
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

        #endregion
    }
}
