/*
 * Specifications of a product, split into boosted specifications keyed by an integer id and lists
 * of search-enabled and search-disabled specifications.
 */
#region

using System.Collections.Generic;

#endregion

namespace MelraDex.Elastic.Core.SearchModels
{
    public class SearchSpecificationTypeModel
    {
        #region Properties

        /// <summary>
        /// BoostedSpecsMap
        /// </summary>
        public Dictionary<int, SearchSpecificationModel> BoostedSpecsMap { get; set; }

        /// <summary>
        /// SearchEnabledSpecs
        /// </summary>
        public List<SearchSpecificationModel> SearchEnabledSpecs { get; set; }

        /// <summary>
        /// SearchDisabledSpecs
        /// </summary>
        public List<SearchSpecificationModel> SearchDisabledSpecs { get; set; }

        #endregion
    }
}
