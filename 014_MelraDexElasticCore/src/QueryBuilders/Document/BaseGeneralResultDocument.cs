/*
 * Top-level envelope of a search or count response: elapsed time, the timed_out flag, a count and
 * shard statistics in ShardDocument.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class BaseGeneralResultDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "took")]
        public int Took { get; set; }

        [JsonProperty(PropertyName = "timed_out")]
        public bool TimedOut { get; set; }

        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }

        [JsonProperty(PropertyName = "_shards")]
        public ShardDocument Shards { get; set; }

        #endregion
    }
}
