/*
 * Vendor as attached to products and categories: id, name, keywords, a list of prices, display
 * flags, rank and a parent vendor id, which is 0 when unset.
 */
#region

using System.Collections.Generic;

#endregion

namespace MelraDex.Elastic.Core.SearchModels
{
    public class SearchProductVendorModel
    {
        #region Properties

        public int ContentId { get; set; }

        public string Name { get; set; }

        public string Keywords { get; set; }

        public bool Manufacturer { get; set; }

        public List<SearchPriceModel> Prices { get; set; }

        public int ParentVendorId { get; set; }

        public bool ShowGetQuote { get; set; }

        public bool LeadEnabled { get; set; }

        public bool HasImage { get; set; }

        public int Rank { get; set; }

        #endregion
    }
}
