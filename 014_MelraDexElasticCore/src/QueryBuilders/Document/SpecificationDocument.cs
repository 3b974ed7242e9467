/*
 * Describes one product specification value: its id, type id, string value, a display-options
 * number and an optional enabled flag.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class SpecificationDocument
    {
        [JsonProperty(PropertyName = "specification_id")]
        public int SpecificationId { get; set; }

        [JsonProperty(PropertyName = "spec_type_id")]
        public int SpecTypeId { get; set; }

        [JsonProperty(PropertyName = "spec_value")]
        public string Value { get; set; }

        [JsonProperty(PropertyName = "display_options")]
        public int DisplayOptions { get; set; }

        /// <summary>
        /// Enabled is a bool? with NullValueHandling.Ignore, so when it is null the "spec_enabled"
        /// key is left out of the serialized JSON, and a JSON null is skipped on reading.
        /// </summary>
        [JsonProperty(PropertyName = "spec_enabled",
            NullValueHandling = NullValueHandling.Ignore)]
        public bool? Enabled { get; set; }
    }
}
