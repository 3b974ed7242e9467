/*
 * Holds the source fields of a product hit: display name, fixed URL, the same four flag keys as
 * PriceDocument, and an image flag.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ProductFieldsDocument
    {
        [JsonProperty(PropertyName = "display_name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "fixed_url")]
        public string FixedUrl { get; set; }

        /// <summary>
        /// The flags are longs, so JSON integers beyond the int range still read; the same holds
        /// for Flag2 to Flag4.
        /// </summary>
        [JsonProperty(PropertyName = "flag_1")]
        public long Flag1 { get; set; }

        [JsonProperty(PropertyName = "flag_2")]
        public long Flag2 { get; set; }

        [JsonProperty(PropertyName = "flag_3")]
        public long Flag3 { get; set; }

        [JsonProperty(PropertyName = "flag_4")]
        public long Flag4 { get; set; }

        [JsonProperty(PropertyName = "has_image")]
        public bool HasImage { get; set; }
    }
}
