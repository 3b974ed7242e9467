/*
 * One vendor price: an integer currency value, a decimal amount and four 64-bit flag values.
 */
namespace MelraDex.Elastic.Core.SearchModels
{
    public class SearchPriceModel
    {
        #region Properties

        public int Currency { get; set; }

        public decimal Price { get; set; }

        public long Flag1 { get; set; }

        public long Flag2 { get; set; }

        public long Flag3 { get; set; }

        public long Flag4 { get; set; }

        #endregion
    }
}
