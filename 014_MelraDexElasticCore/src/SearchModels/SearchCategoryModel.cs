/*
 * Category model for indexing: the SearchBaseModel fields plus a short name and a list of vendor
 * models.
 */
#region

using System.Collections.Generic;

#endregion

namespace MelraDex.Elastic.Core.SearchModels
{
    public class SearchCategoryModel : SearchBaseModel
    {
        #region Properties

        public string ShortName { get; set; }

        public List<SearchProductVendorModel> Vendors { get; set; }

        #endregion
    }
}
