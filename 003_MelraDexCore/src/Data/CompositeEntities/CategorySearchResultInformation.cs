/*
 * Records the text and category id of a category search, with the product ids found and the
 * product ids missed, each held as one string.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CategorySearchResultInformation
    {
        public string SearchText { get; set; }
        public int CategoryId { get; set; }
        public string SearchedProductIds { get; set; }
        public string MissedProductsIds { get; set; }
    }
}
