#region

using System.Collections.Generic;

#endregion

namespace MelraDex.Elastic.Core.SearchModels
{
    /// <summary>
    /// Product shape used for indexing; UsdPrice is nullable, so a product may have no price.
    /// </summary>
    public class SearchProductModel : SearchBaseModel
    {
        #region Properties

        /// <summary>
        /// Catalog
        /// </summary>
        public string Catalog { get; set; }

        /// <summary>
        /// Completeness
        /// </summary>
        public int Completeness { get; set; }

        /// <summary>
        /// Business Value
        /// </summary>
        public int BusinessValue { get; set; }

        /// <summary>
        /// Rank
        /// </summary>
        public int Rank { get; set; }

        /// <summary>
        /// Rank Weight
        /// </summary>
        public double RankWeight { get; set; }

        /// <summary>
        /// Search Rank
        /// </summary>
        public double SearchRank { get; set; }

        /// <summary>
        /// Status Id
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Manufacturer Name
        /// </summary>
        public string ManufacturerName { get; set; }

        /// <summary>
        /// Manufacturer Id
        /// </summary>
        public int ManufacturerId { get; set; }

        /// <summary>
        /// UsdPrice
        /// </summary>
        public decimal? UsdPrice { get; set; }

        /// <summary>
        /// Vendors
        /// </summary>
        public List<SearchProductVendorModel> Vendors { get; set; }

        /// <summary>
        /// Categories
        /// </summary>
        public List<SearchCategoryModel> Categories { get; set; }

        /// <summary>
        /// Search Options
        /// </summary>
        public List<int> SearchOptions { get; set; }

        /// <summary>
        /// Specifications
        /// </summary>
        public SearchSpecificationTypeModel Specifications { get; set; }

        /// <summary>
        /// Boosted SearchGroups
        /// </summary>
        public Dictionary<int, string> BoostedSearchGroupsMap { get; set; }

        /// <summary>
        /// SearchGroups
        /// </summary>
        public List<SearchSearchGroupModel> SearchGroups { get; set; }

        /// <summary>
        /// GroupedOptions
        /// </summary>
        public Dictionary<int, List<int>> GroupedOptions { get; set; }

        /// <summary>
        /// Articles
        /// </summary>
        public List<SearchProductArticleModel> Articles { get; set; }

        /// <summary>
        /// HasImage
        /// </summary>
        public bool HasImage { get; set; }

        /// <summary>
        /// ShowInMatrix flag
        /// </summary>
        public bool ShowInMatrix { get; set; }

        /// <summary>
        /// IsParent flag
        /// </summary>
        public bool IsParent { get; set; }

        /// <summary>
        /// Countries the product belongs to
        /// </summary>
        public List<int> Countries { get; set; }

        /// <summary>
        /// Children products
        /// </summary>
        public List<SearchChildProductModel> Children { get; set; }

        /// <summary>
        /// Associated reviews
        /// </summary>
        public List<int> Reviews { get; set; }

        #endregion
    }
}
