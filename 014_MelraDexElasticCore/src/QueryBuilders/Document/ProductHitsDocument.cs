/*
 * Lists product hits under "Hits", alongside the members inherited from BaseHitsDocument.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ProductHitsDocument : BaseHitsDocument
    {
        [JsonProperty(PropertyName = "Hits")]
        public List<ProductHitDocument> Hits { get; set; }
    }
}
