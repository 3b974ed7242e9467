/*
 * Describes one vendor that offers a product. It gives the vendor's id, name, keywords and a
 * manufacturer flag, its prices, parent vendor id, quote and lead switches, image flag and rank.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ProductVendorDocument
    {
        [JsonProperty(PropertyName = "content_id")]
        public int ContentId { get; set; }

        [JsonProperty(PropertyName = "vendor_name")]
        public string Name { get; set; }

        /// <summary>
        /// Keywords are held as one string, not a list.
        /// </summary>
        [JsonProperty(PropertyName = "vendor_keywords")]
        public string Keywords { get; set; }

        [JsonProperty(PropertyName = "vendor_manufacturer")]
        public bool Manufacturer { get; set; }

        /// <summary>
        /// If the "vendor_prices" key is absent, Prices stays null rather than becoming an empty
        /// list.
        /// </summary>
        [JsonProperty(PropertyName = "vendor_prices")]
        public List<PriceDocument> Prices { get; set; }

        /// <summary>
        /// A non-nullable int, so it reads as 0 when the key is absent.
        /// </summary>
        [JsonProperty(PropertyName = "parent_vendor_id")]
        public int ParentVendorId { get; set; }

        [JsonProperty(PropertyName = "show_get_quote")]
        public bool ShowGetQuote { get; set; }

        [JsonProperty(PropertyName = "lead_enabled")]
        public bool LeadEnabled { get; set; }

        [JsonProperty(PropertyName = "has_image")]
        public bool HasImage { get; set; }

        [JsonProperty(PropertyName = "rank")]
        public int Rank { get; set; }
    }
}
