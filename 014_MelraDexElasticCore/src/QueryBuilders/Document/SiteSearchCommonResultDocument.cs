/*
 * Holds one site search entry used by the site search result lists: id, URL, name, external link,
 * new-window flag, optional score, image flag and synopsis.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class SiteSearchCommonResultDocument
    {
        /// <summary>
        /// Properties without an attribute, such as Id, serialize under their C# names. Score is
        /// nullable and is written as null when unset.
        /// </summary>
        public int Id { get; set; }
        [JsonProperty(PropertyName = "fixed_url")]
        public string FixedUrl { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string ContentName { get; set; }
        public string ExternalUrl { get; set; }
        public bool NewWindow { get; set; }
        public double? Score { get; set; }
        public bool HasImage { get; set; }
        public string Synopsis { get;set; }
    }
}
