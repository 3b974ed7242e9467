/*
 * Wraps the lookup reply's "data" array as a list of IPLookupDataDto records.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelraDex.Core.Data.Dto
{
    [JsonObject]
    public class IPLookupDto
    {
        [JsonProperty(PropertyName = "data")]
        public List<IPLookupDataDto> Data { get; set; }
    }
}
