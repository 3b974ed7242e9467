/*
 * Splits a product's specifications into search-enabled and search-disabled maps. Each map is
 * keyed by an int that Json.NET writes as a string property name and parses back on reading.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class SpecificationTypeDocument
    {
        [JsonProperty(PropertyName = "search_enabled_specs")]
        public Dictionary<int, SpecificationDocument> SearchEnabledSpecs { get; set; }

        [JsonProperty(PropertyName = "search_disabled_specs")]
        public Dictionary<int, SpecificationDocument> SearchDisabledSpecs { get; set; }
    }
}
