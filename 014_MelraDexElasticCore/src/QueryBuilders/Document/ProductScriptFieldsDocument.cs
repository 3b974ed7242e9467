/*
 * Reads "synopsis" as a JSON array of strings, adding it to BaseHitDocument's members.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ProductScriptFieldsDocument : BaseHitDocument
    {
        [JsonProperty(PropertyName = "synopsis")]
        public List<string> Synopsis { get; set; }
    }
}
