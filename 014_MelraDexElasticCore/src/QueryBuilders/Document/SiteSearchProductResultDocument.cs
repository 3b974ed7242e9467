/*
 * Wraps the product entries of a site search, written under "hits" as common result entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class SiteSearchProductResultDocument
    {
        [JsonProperty(PropertyName = "hits")]
        public List<SiteSearchCommonResultDocument> Products { get; set; }
    }
}
