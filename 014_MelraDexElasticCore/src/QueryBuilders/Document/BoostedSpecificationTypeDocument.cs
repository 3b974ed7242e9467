/*
 * Specification groups of a product as stored in the index: lists of search-enabled and
 * search-disabled specifications, plus boosted specifications keyed by an integer id.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class BoostedSpecificationTypeDocument
    {
        [JsonProperty(PropertyName = "search_enabled_specs")]
        public List<SpecificationDocument> SearchEnabledSpecs { get; set; }

        [JsonProperty(PropertyName = "search_disabled_specs")]
        public List<SpecificationDocument> SearchDisabledSpecs { get; set; }

        [JsonProperty(PropertyName = "boosted_specs")]
        public Dictionary<int, SpecificationDocument> BoostedSpecs { get; set; }
    }
}
