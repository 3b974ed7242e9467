/*
 * Wraps a product vendor response whose content is the "aggregations" key, read into
 * VendorAggregationsDocument.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ProductVendorResultDocument : BaseGeneralResultDocument
    {
        [JsonProperty(PropertyName = "aggregations")]
        public VendorAggregationsDocument Aggregations { get; set; }
    }
}
