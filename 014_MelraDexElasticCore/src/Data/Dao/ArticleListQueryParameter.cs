namespace MelraDex.Elastic.Core.Data.Dao
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using Newtonsoft.Json;

    using MelraDex.Elastic.Core.Data.Entities;
    using MelraDex.Elastic.Core.Enums;

    /// <summary>
    /// Contains parameter to be passed to the Procedure used to get data for Article Lists
    /// </summary>
    [Serializable()]
    public class ArticleListQueryParameter
    {
        /// <summary>
        /// Gets or sets GroupBy
        /// </summary>
        public List<int> GroupBy { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RandomizationEnabled
        /// </summary>
        public bool RandomizationEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether HideModuleWhenEmpty
        /// </summary>
        public bool HideModuleWhenEmpty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether AutoFilteringEnabled
        /// </summary>
        public bool AutoFilteringEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SubhomeFilteringEnabled
        /// </summary>
        public bool SubhomeFilteringEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether FilterByTags
        /// </summary>
        public bool FilterByTags { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether FilterBySite
        /// </summary>
        public bool FilterBySite { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether OrFilterEnabled
        /// </summary>
        public bool OrFilterEnabled { get; set; }

        /// <summary>
        /// Gets or sets FilteringTags
        /// </summary>
        public string FilteringTags { get; set; }

        /// <summary>
        /// Gets or sets ArticleIdList
        /// </summary>
        public List<int> ArticleIdList { get; set; }

        /// <summary>
        /// Gets or sets CategoryIdList
        /// </summary>
        public List<int> CategoryIdList { get; set; }

        /// <summary>
        /// Gets or sets VendorIdList
        /// </summary>
        public List<int> VendorIdList { get; set; }

        /// <summary>
        /// Gets or sets list of product id
        /// </summary>
        public List<int> ProductIdList { get; set; }

        /// <summary>
        /// Gets or sets SearchOptionIdList
        /// </summary>
        public List<int> SearchOptionIdList { get; set; }

        /// <summary>
        /// Gets or sets FeaturedLevel
        /// </summary>
        public int? FeaturedLevel { get; set; }

        /// <summary>
        /// Gets or sets FilterCategoryId
        /// </summary>
        public int FilterCategoryId { get; set; }

        /// <summary>
        /// Gets or sets FilterVendorId
        /// </summary>
        public int FilterVendorId { get; set; }

        /// <summary>
        /// Gets or sets the Manual articles
        /// </summary>
        public List<int> ManualArticleIds { get; set; }

        // Article Type Filter
        /// <summary>
        /// Gets or sets the list of article types to include for the search.
        /// </summary>
        public List<int> ArticleTypeIds { get; set; }

        /// <summary>
        /// Gets or sets the list of article types to include for the search when the CrossSiteFilterEnabled
        /// is set to true.
        /// </summary>
        public List<int> CrossSiteArticleTypeIds { get; set; }

        /// <summary>
        /// Gets or sets Max number of Articles feteched. This value will be used when random selection
        /// is enabled.
        /// </summary>
        public int? MaxNumberOfArticles { get; set; }

        /// <summary>
        /// Gets or sets Maximum number of Articles to be retrieved in the final execution.
        /// </summary>
        public int? MaxNumberOfArticlesToRandomized { get; set; }

        /// <summary>
        /// Gets or sets site Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets SortBy
        /// </summary>
        public string SortBy { get; set; }

        /// <summary>
        /// Gets or sets CustomFilterParameterId
        /// </summary>
        public List<int> CustomFilterParameterId { get; set; }

        /// <summary>
        /// Gets or sets CustomFilterParameterValues
        /// </summary>
        public List<string> CustomFilterParameterValues { get; set; }

        /// <summary>
        /// Gets or sets StartIndex
        /// </summary>
        public int StartIndex { get; set; }

        /// <summary>
        /// Gets or sets EndIndex
        /// </summary>
        public int EndIndex { get; set; }

        /// <summary>
        /// Gets or sets SortByOrder
        /// </summary>
        public SortOrder SortByOrder { get; set; }

        /// <summary>
        /// Gets or sets GroupByOrder
        /// </summary>
        public SortOrder GroupByOrder { get; set; }

        /// <summary>
        /// Gets or sets AuthorIds
        /// </summary>
        public List<int> AuthorIds { get; set; }

        /// <summary>
        /// Gets or sets GeoLocation
        /// </summary>
        public GeoLocation GeoLocation { get; set; }

        /// <summary>
        /// Gets or sets DatePublished
        /// </summary>
        public string DatePublished { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to sort by category hierarchy
        /// </summary>
        public bool SortByCategoryHierarchy { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SortBySearchOptionCount
        /// </summary>
        public bool SortBySearchOptionCount { get; set; }

        /// <summary>
        /// Gets or sets RelevancyDistance
        /// </summary>
        public int RelevancyDistance { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether DisplayRecentArticles
        /// </summary>
        public bool DisplayRecentArticles { get; set; }

        /// <summary>
        /// Gets or sets RecentArticlesFrom
        /// </summary>
        public int RecentArticlesFrom { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Deleted
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Gets or sets FilterChildVendorIdList for ClientChildVendor type under Matrix Vendor list
        /// </summary>
        public List<int> FilterChildVendorIdList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether CustomFilterAndFilter should be treated as And or Or filter
        /// value returned is replace. Returns false if there is no CustomFilterAndFilter values.
        /// </summary>
        public bool CustomFilterAndFilterEnabled { get; set; }

        /// <summary>
        /// Gets or sets Search text
        /// </summary>
        public string SearchText { get; set; }

        /// <summary>
        /// Check whether the Id list has valid elements in it
        /// </summary>
        /// <typeparam name="T">Type of the object</typeparam>
        /// <param name="idList">ID List</param>
        /// <returns>Returns true if the list has elements and the list is not null otherwise false</returns>
        private bool HasElements<T>(IList<T> idList)
        {
            // Null and empty lists are treated alike, so callers can leave a list unset rather
            // than assigning an empty one.
            return idList != null && idList.Count > 0;
        }

        /// <summary>
        /// Overrides the value of the To String of the object
        /// </summary>
        /// <returns>Table Name and paramneters as string value</returns>
        public override string ToString()
        {
            // The "Null" default is always replaced, because SerializeObject returns text even
            // when every property is unset.
            string param = "Null";
            // Every public property is serialized through Newtonsoft defaults, so null lists
            // appear as null and enums appear as numbers.
            string json = JsonConvert.SerializeObject(this);
            byte[] bt = Encoding.UTF8.GetBytes(json);
            // Base64 of the UTF-8 JSON gives a single line with no quotes or newlines. Example: {}
            // becomes e30=. Decode the Base64 and then parse the JSON to recover the values.
            param = Convert.ToBase64String(bt);

            return param;
        }
    }
}
