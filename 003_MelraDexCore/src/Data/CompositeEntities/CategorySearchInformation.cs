/*
 * Holds the full input for a category product search: index and text, paging through From and
 * Size, scoring multipliers, sort settings, filters on vendors and product ids, flags, country and
 * category, and the aspect contents and search options to apply.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;


namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CategorySearchInformation
    {
        /// <summary>
        /// Both collections are created empty with the object and are read-only, so they are never
        /// null.
        /// </summary>
        private CategorySearchAspectContentCollection _searchAspectContents = new CategorySearchAspectContentCollection();
        private SearchOptionCollection _searchOptions = new SearchOptionCollection();

        public string Index { get; set; }
        public string SearchText { get; set; }
        public int From { get; set; }
        public int Size { get; set; }
        public double CompletenessMultiplier { get; set; }
        public double BusinessValueMultiplier { get; set; }
        public string SortBy { get; set; }
        public string SortOrder { get; set; }
        public bool SortBySearchEnabledSpec { get;  set; }
        public int SortSpecTypeId { get; set; }
        public bool RetrieveUniqueVendors { get; set; }
        public bool Debug { get; set; }
        /// <summary>
        /// Nullable, so an unset rank can be told apart from zero.
        /// </summary>
        public int? Rank { get; set; }
        public string FilterVendorIds { get; set; }
        /// <summary>
        /// Product id lists are carried as single strings, in the same way as FilterVendorIds.
        /// </summary>
        public string DiscardProductIds { get; set; }
        public string ChildProductIds { get; set; }
        public bool IncludeTotalProductData { get; set; }
        public bool EnableShowInMatrixFilter { get; set; }
        public bool DisableScripts { get; set; }
        public Country Country { get; set; }
        public Category Category { get; set; }
        public CategorySearchAspectContentCollection AspectContents
        {
            get { return _searchAspectContents; }
        }
        public SearchOptionCollection SearchOptions
        {
            get { return _searchOptions; }
        }
    }
}
