/*
 * Carries the filter, sort, paging and grouping settings of an article list query as one
 * serializable object. Scalar settings are plain properties. Each id or value list is a
 * getter-only property over a private list created with the instance, so callers fill the lists in
 * place and never replace them. Clone gives an independent copy of every list, IsContentValid
 * reports whether any of five id lists holds a value, and ToString turns the whole object into
 * Base64 text through binary serialization.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.UI.Articles;

namespace MelraDex.Core.Web.UI.Articles
{
    /// <summary>
    /// Required by BinaryFormatter in ToString. The type of every field, GeoLocation included, must
    /// also be serializable, or Serialize throws SerializationException.
    /// </summary>
    [Serializable]
    public class ArticleListQueryParameter
    {
        public bool RandomizationEnabled { get; set; }

        public bool HideModuleWhenEmpty { get; set; }

        public bool AutoFilteringEnabled { get; set; }

        public bool SubhomeFilteringEnabled { get; set; }

        public bool FilterByTags { get; set; }

        public bool FilterBySite { get; set; }

        public bool OrFilterEnabled { get; set; }

        public string FilteringTags { get; set; }

        /// <summary>
        /// Returns the live list, not a copy, so adding to it changes this instance.
        /// </summary>
        public List<int> ArticleIdList
        {
            get { return _articleIdList; }
        }

        public List<int> CategoryIdList
        {
            get { return _categoryIdList; }
        }

        public List<int> VendorIdList
        {
            get { return _vendorIdList; }
        }

        public List<int> ProductIdList
        {
            get { return _productIdList; }
        }

        public List<int> SearchOptionIdList
        {
            get { return _searchOptionList; }
        }

        public int? FeaturedLevel { get; set; }

        public int FilterCategoryId { get; set; }

        public int FilterVendorId { get; set; }

        public List<int> ManualArticleIds
        {
            get { return _manualArticleIds; }
        }

        public List<int> ArticleTypeIds
        {
            get { return _articleTypeIds; }
        }

        public List<int> CrossSiteArticleTypeIds
        {
            get { return _crossSiteArticleTypeIds; }
        }

        public int? MaxNumberOfArticles { get; set; }

        public int? MaxNumberOfArticlesToRandomized { get; set; }

        public int SiteId { get; set; }

        public string SortBy { get; set; }

        public List<int> CustomFilterParameterId
        {
            get { return _customFilterParameterId; }
        }

        public List<string> CustomFilterParameterValues
        {
            get { return _customFilterParameterValues; }
        }

        public int StartIndex { get; set; }
        public int EndIndex { get; set; }

        public MelraDex.Core.Web.UI.Articles.SortOrder SortByOrder { get; set; }
        public MelraDex.Core.Web.UI.Articles.SortOrder GroupByOrder { get; set; }

        public List<int> AuthorIds
        {
            get { return _authorIds; }
        }

        public List<int> GroupBy
        {
            get { return _groupBy; }
        }

        public GeoLocation GeoLocation { get; set; }

        public string DatePublished { get; set; }

        public bool SortByCategoryHierarchy { get; set; }

        public bool SortBySearchOptionCount { get; set; }

        public int RelevancyDistance { get; set; }

        public bool DisplayRecentArticles { get; set; }

        public int RecentArticlesFrom { get; set; }

        public bool Deleted { get; set; }

        public List<int> FilterChildVendorIdList
        {
            get { return _filterChildVendorIdList; }
        }

        public bool CustomFilterAndFilterEnabled { get; set; }

        public string SearchText { get; set; }

        /// <summary>
        /// MemberwiseClone copies scalars and shares references, so each list is then replaced with
        /// a copy. For example, adding 7 to the clone's CategoryIdList leaves the original's list
        /// unchanged. GeoLocation is not copied, so both instances point to the same object.
        /// </summary>
        public ArticleListQueryParameter Clone()
        {
            ArticleListQueryParameter parameter = (ArticleListQueryParameter)this.MemberwiseClone();
            parameter._articleIdList = new List<int>(this._articleIdList);
            parameter._articleTypeIds = new List<int>(this._articleTypeIds);
            parameter._crossSiteArticleTypeIds = new List<int>(this._crossSiteArticleTypeIds);
            parameter._authorIds = new List<int>(this._authorIds);
            parameter._categoryIdList = new List<int>(this._categoryIdList);
            parameter._customFilterParameterValues = new List<string>(this._customFilterParameterValues);
            parameter._customFilterParameterId = new List<int>(this._customFilterParameterId);
            parameter._manualArticleIds = new List<int>(this._manualArticleIds);
            parameter._productIdList = new List<int>(this._productIdList);
            parameter._vendorIdList = new List<int>(this._vendorIdList);
            parameter._searchOptionList = new List<int>(this._searchOptionList);
            parameter._filterChildVendorIdList = new List<int>(this._filterChildVendorIdList);
            parameter._groupBy = new List<int>(this._groupBy);

            return parameter;
        }

        /// <summary>
        /// True when at least one of the five listed id lists is non-empty. AuthorIds,
        /// ManualArticleIds, ArticleTypeIds and the other lists are not consulted, so an instance
        /// with only AuthorIds = [5] returns false.
        /// </summary>
        public bool IsContentValid()
        {
            return
                this.HasElements(this.ArticleIdList) ||
                this.HasElements(this.CategoryIdList) ||
                this.HasElements(this.ProductIdList) ||
                this.HasElements(this.VendorIdList) ||
                this.HasElements(this.SearchOptionIdList);

        }

        /// <summary>
        /// Null and empty both count as having no elements.
        /// </summary>
        private bool HasElements<T>(IList<T> idList)
        {
            return idList != null && idList.Count > 0;
        }

        /// <summary>
        /// The Base64 text covers every field, including the private lists.
        /// </summary>
        public override string ToString()
        {
            string serializedString = "Null";
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, this);
                // Rewinds to the start before copying the bytes out. Without the Seek, Read would
                // begin at the end and leave the buffer all zero.
                ms.Seek(0, SeekOrigin.Begin);

                byte[] buffer = new byte[ms.Length];
                ms.Read(buffer, 0, buffer.Length);
                serializedString = Convert.ToBase64String(buffer);
            }

            return serializedString;
        }

        /// <summary>
        /// Each list is created once per instance. Only Clone replaces these lists, and only on the
        /// new copy.
        /// </summary>
        private List<int> _articleIdList = new List<int>();
        private List<int> _categoryIdList = new List<int>();
        private List<int> _vendorIdList = new List<int>();
        private List<int> _searchOptionList = new List<int>();

        private List<int> _manualArticleIds = new List<int>();
        private List<int> _articleTypeIds = new List<int>();
        private List<int> _crossSiteArticleTypeIds = new List<int>();
        private List<string> _customFilterParameterValues = new List<string>();
        private List<int> _authorIds = new List<int>();
        private List<int> _productIdList = new List<int>();
        private List<int> _customFilterParameterId = new List<int>();
        private List<int> _filterChildVendorIdList = new List<int>();
        private List<int> _groupBy = new List<int>();
    }
}
