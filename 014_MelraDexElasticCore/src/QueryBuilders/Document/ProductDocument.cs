/*
 * Describes a full product as stored in the index. It holds ranking and status numbers,
 * manufacturer data and an optional USD price. It also nests lists of vendors, categories, search
 * options, specifications, articles, countries, children and reviews, all on top of BaseDocument's
 * fields. The class holds data only.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ProductDocument : BaseDocument
    {
        [JsonProperty(PropertyName = "catalog")]
        public string Catalog { get; set; }

        [JsonProperty(PropertyName = "completeness")]
        public int Completeness { get; set; }

        [JsonProperty(PropertyName = "business_value")]
        public int BusinessValue { get; set; }

        [JsonProperty(PropertyName = "rank")]
        public int Rank { get; set; }

        [JsonProperty(PropertyName = "rank_weight")]
        public double RankWeight { get; set; }

        [JsonProperty(PropertyName = "search_rank")]
        public double SearchRank { get; set; }

        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        [JsonProperty(PropertyName = "manufacturer_name")]
        public string ManufacturerName { get; set; }

        [JsonProperty(PropertyName = "manufacturer_id")]
        public int ManufacturerId { get; set; }

        /// <summary>
        /// Nullable, so a missing or null "usd_price" reads as null rather than 0, and an unset
        /// price serializes as null.
        /// </summary>
        [JsonProperty(PropertyName = "usd_price")]
        public decimal? UsdPrice { get; set; }

        [JsonProperty(PropertyName = "vendors")]
        public List<ProductVendorDocument> Vendors { get; set; }

        [JsonProperty(PropertyName = "categories")]
        public List<CategoryDocument> Categories { get; set; }

        [JsonProperty(PropertyName = "search_options")]
        public List<int> SearchOptions { get; set; }

        /// <summary>
        /// Unlike CategoryProductFieldsDocument, "specifications" here fills a plain
        /// SpecificationTypeDocument.
        /// </summary>
        [JsonProperty(PropertyName = "specifications")]
        public SpecificationTypeDocument Specifications { get; set; }

        /// <summary>
        /// Json.NET writes int dictionary keys as JSON property-name strings and parses them back
        /// to int on reading; a key that isn't an integer fails to read.
        /// </summary>
        [JsonProperty(PropertyName = "search_groups")]
        public Dictionary<int, string> SearchGroups { get; set; }

        /// <summary>
        /// Each int key maps to a list of int values, with keys handled as in SearchGroups above.
        /// </summary>
        [JsonProperty(PropertyName = "grouped_options")]
        public Dictionary<int, List<int>> GroupedOptions { get; set; }

        [JsonProperty(PropertyName = "articles")]
        public List<ProductArticleDocument> Articles { get; set; }

        [JsonProperty(PropertyName = "has_image")]
        public bool HasImage { get; set; }

        [JsonProperty(PropertyName="show_in_matrix")]
        public bool ShowInMatrix { get; set; }

        /// <summary>
        /// IsParent is stored as given; no code here ties it to whether Children has entries.
        /// </summary>
        [JsonProperty(PropertyName = "is_parent")]
        public bool IsParent { get; set; }

        [JsonProperty(PropertyName = "countries")]
        public List<int> Countries { get; set; }

        /// <summary>
        /// An absent "children" key leaves this list null, not empty; the same holds for the other
        /// list and dictionary properties here.
        /// </summary>
        [JsonProperty(PropertyName = "children")]
        public List<ChildProductDocument> Children { get; set; }

        [JsonProperty(PropertyName = "reviews")]
        public List<int> Reviews { get; set; }
    }
}
