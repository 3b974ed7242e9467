/*
 * Category as an indexed document: the BaseDocument fields plus a short name and embedded vendor
 * documents.
 */
#region

using System.Collections.Generic;
using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class CategoryDocument : BaseDocument
    {
        [JsonProperty(PropertyName = "short_name")]
        public string ShortName { get; set; }

        [JsonProperty(PropertyName = "vendors")]
        public List<ProductVendorDocument> Vendors { get; set; }
    }
}
