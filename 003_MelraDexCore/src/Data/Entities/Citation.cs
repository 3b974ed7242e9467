/*
 * Holds a product's published citation: title, journal, date, authors, DOI and several URLs and
 * ids. Json.NET reads and writes every field except ProductId under its own name, and each of
 * those is mandatory.
 */
using System;
using Newtonsoft.Json;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class Citation : EntityBase
    {
        public int ProductId { get; set; }
        /// <summary>
        /// Required.Always makes Json.NET throw when this property is missing or null in incoming
        /// JSON, and when it is null on writing. ProductId has no attribute and stays optional.
        /// </summary>
        [JsonProperty("Title", Required = Required.Always)]
        public string Title { get; set; }
        [JsonProperty("JournalName", Required = Required.Always)]
        public string JournalName { get; set; }
        [JsonProperty("PublishedDate", Required = Required.Always)]
        public DateTime PublishedDate { get; set; }
        [JsonProperty("RalnerenUrl", Required = Required.Always)]
        public string RalnerenUrl { get; set; }
        [JsonProperty("ArticleUrl", Required = Required.Always)]
        public string ArticleUrl { get; set; }
        [JsonProperty("Doi", Required = Required.Always)]
        public string Doi { get; set; }
        [JsonProperty("Authors", Required = Required.Always)]
        public string Authors { get; set; }
        [JsonProperty("PubmedUrl", Required = Required.Always)]
        public string PubmedUrl { get; set; }
        [JsonProperty("PubmedId", Required = Required.Always)]
        public string PubmedId { get; set; }
    }
}
