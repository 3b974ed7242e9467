/*
 * Holds the inputs for a featured-product search in a category: index, search text, minimum score,
 * result size, completeness and business value multipliers, a vendor filter, feature flags,
 * country and category, plus aspect contents and search options.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CategorySearchFeaturedProductInformation
    {
        /// <summary>
        /// Both collections start empty and have no setters, so they are never null.
        /// </summary>
        private CategorySearchAspectContentCollection _searchAspectContents = new CategorySearchAspectContentCollection();
	    private	SearchOptionCollection _searchOptions = new SearchOptionCollection();

        public string Index { get; set; }
        public string SearchText { get; set; }
        public double MinScore { get; set; }
        public int Size { get; set; }
        public double CompletenessMultiplier { get; set; }
        public double BusinessValueMultiplier { get; set; }
        public bool Debug { get; set; }
        /// <summary>
        /// Vendor ids are carried as one string rather than as a list, and the code here sets no
        /// format for it.
        /// </summary>
        public string FilterVendorIds { get; set; }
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
