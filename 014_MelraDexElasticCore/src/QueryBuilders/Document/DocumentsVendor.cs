using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    /// <summary>
    /// Download Document Search result from Elastic
    /// </summary>
    public class VendorDocument : BaseDocument
    {
    }

    /// <summary>
    /// Hits Documents from Elastic Search 
    /// </summary>
    public class VendorHitsDocument : BaseHitsDocument
    {
        /// <summary>
        /// Hits Document from ElasticSearch
        /// </summary>
        [JsonProperty(PropertyName = "Hits")]
        public List<VendorHitDocument> Hits { get; set; }
    }

    /// <summary>
    /// Hit document in Elastic search response
    /// </summary>
    public class VendorHitDocument : BaseHitDocument
    {
        /// <summary>
        /// Fields returned for particular hit
        /// </summary>
        [JsonProperty(PropertyName = "Source")]
        public VendorFieldsDocument Fields { get; set; }
    }

    /// <summary>
    /// Hits Fields document containing Vendor of the search
    /// </summary>
    public class VendorFieldsDocument
    {
        /// <summary>
        /// Vendor display name
        /// </summary>
        [JsonProperty(PropertyName = "display_name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Represents vendor aggregations
    /// </summary>
    public class VendorAggregationsDocument
    {
        /// <summary>
        /// List of Hits with Vendor aggregations
        /// </summary>
        [JsonProperty(PropertyName = "vendors")]
        public ProductVendorHitDocument Hit { get; set; }
    }
}
