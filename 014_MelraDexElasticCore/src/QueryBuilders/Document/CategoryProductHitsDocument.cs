/*
 * Lists category product hits under the "Hits" key, adding them to BaseHitsDocument's members.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class CategoryProductHitsDocument : BaseHitsDocument
    {
        [JsonProperty(PropertyName = "Hits")]
        public List<CategoryProductHitDocument> Hits { get; set; }
    }
}
