/*
 * Describes a child product nested inside a product document: its content id, name, catalog and a
 * list of specification strings, each read from a snake_case JSON key. The name property is read
 * from "name", not a content-prefixed key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ChildProductDocument
    {
        [JsonProperty(PropertyName = "content_id")]
        public int ContentId { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string ContentName { get; set; }

        [JsonProperty(PropertyName = "catalog")]
        public string Catalog { get; set; }

        [JsonProperty(PropertyName = "specifications")]
        public List<string> Specifications { get; set; }
    }
}
