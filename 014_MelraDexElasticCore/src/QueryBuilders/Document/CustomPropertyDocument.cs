/*
 * Adds a custom property's type and value, both plain strings, to the fields inherited from
 * BaseDocument, using snake_case JSON keys.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class CustomPropertyDocument : BaseDocument
    {
        [JsonProperty(PropertyName = "custom_property_type")]
        public string CustomPropertyType { get; set; }

        [JsonProperty(PropertyName = "custom_property_value")]
        public string Value { get; set; }
    }
}
