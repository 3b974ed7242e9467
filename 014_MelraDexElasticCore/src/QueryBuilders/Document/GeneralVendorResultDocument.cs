/*
 * Wraps a vendor search response, reading its hits from "HitsMetadata" into VendorHitsDocument.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class GeneralVendorResultDocument : BaseGeneralResultDocument
    {
        [JsonProperty(PropertyName = "HitsMetadata")]
        public VendorHitsDocument Hits { get; set; }
    }
}
