/*
 * Holds count, max, min, avg and sum statistics, each read from the lowercase JSON key of the same
 * name.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class CategoryStatsDocument
    {
        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore makes a JSON null here be skipped on reading, leaving 0.0
        /// instead of failing to convert null to a non-nullable double; the same holds for Min and
        /// Avg.
        /// </summary>
        [JsonProperty(PropertyName = "max", NullValueHandling = NullValueHandling.Ignore)]
        public double Max { get; set; }

        [JsonProperty(PropertyName = "min", NullValueHandling = NullValueHandling.Ignore)]
        public double Min { get; set; }

        [JsonProperty(PropertyName = "avg", NullValueHandling = NullValueHandling.Ignore)]
        public double Avg { get; set; }

        [JsonProperty(PropertyName = "sum")]
        public double Sum { get; set; }
    }
}
