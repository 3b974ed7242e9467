/*
 * Builds the mixed-type site search list. Each entry wraps a common result with its content type
 * and article type name, and the list is written under "hits".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class SiteSearchAllResultDocument
    {
        /// <summary>
        /// These three properties have no attribute, so they serialize under their C# names.
        /// </summary>
        public SiteSearchCommonResultDocument CommonResult { get; set; }
        public string ContentType { get; set; }
        public string ArticleTypeName { get; set; }
    }

    [JsonObject]
    public class SiteSearchAllResultsListDocument
    {
        [JsonProperty(PropertyName = "hits")]
        public List<SiteSearchAllResultDocument> ResultList { get; set; }
    }
}
