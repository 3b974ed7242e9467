/*
 * Reports a response's shard counts: total, successful and failed. Json.NET matches "Total.Value"
 * as one literal key name, dot included, not as a nested path.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ShardDocument
    {
        [JsonProperty(PropertyName = "Total.Value")]
        public int Total { get; set; }

        [JsonProperty(PropertyName = "successful")]
        public int Successful { get; set; }

        [JsonProperty(PropertyName = "failed")]
        public int Failed { get; set; }
    }
}
