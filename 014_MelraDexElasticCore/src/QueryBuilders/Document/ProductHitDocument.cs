/*
 * Reads a product hit's stored fields from "Source" and its extra field values, such as synopsis,
 * from lowercase "fields". Both are added to BaseHitDocument's members.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ProductHitDocument : BaseHitDocument
    {
        [JsonProperty(PropertyName = "Source")]
        public ProductFieldsDocument Fields { get; set; }

        [JsonProperty(PropertyName = "fields")]
        public ProductScriptFieldsDocument ProductFields { get; set; }
    }
}
