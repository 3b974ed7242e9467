/*
 * Describes one entry in a vendor's price list: an integer currency, a decimal price and four
 * long-valued flag fields.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class PriceDocument
    {
        [JsonProperty(PropertyName = "currency")]
        public int Currency { get; set; }

        /// <summary>
        /// Json.NET reads a decimal property as decimal, so the price keeps its exact decimal
        /// digits rather than passing through a double.
        /// </summary>
        [JsonProperty(PropertyName = "price")]
        public decimal Price { get; set; }

        [JsonProperty(PropertyName = "flag_1")]
        public long Flag1 { get; set; }

        [JsonProperty(PropertyName = "flag_2")]
        public long Flag2 { get; set; }

        [JsonProperty(PropertyName = "flag_3")]
        public long Flag3 { get; set; }

        [JsonProperty(PropertyName = "flag_4")]
        public long Flag4 { get; set; }
    }
}
