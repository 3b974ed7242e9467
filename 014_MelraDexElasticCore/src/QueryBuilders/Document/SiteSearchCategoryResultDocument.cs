/*
 * Wraps the category entries of a site search, written under "hits" as common result entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class SiteSearchCategoryResultDocument
    {
        [JsonProperty(PropertyName = "hits")]
        public List<SiteSearchCommonResultDocument> Categories { get; set; }
    }
}
