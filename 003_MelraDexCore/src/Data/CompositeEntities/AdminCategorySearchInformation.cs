/*
 * Holds the result documents of an admin category search for all products and for featured
 * products, each with its query text and timing figures, plus a total time.
 */
using MelraDex.Elastic.Core.QueryBuilders.Document;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class AdminCategorySearchInformation
    {
        public CategoryProductResultDocument AllProductResults { get; set; }
        public CategoryProductResultDocument FeaturedProductsResults { get; set; }
        public long AllProductsRetrievalTime { get; set; }
        /// <summary>
        /// The ElasticSearchTime values are ints, while retrieval and decoding times are longs; the
        /// code gives no unit for any of them.
        /// </summary>
        public int AllProductsElasticSearchTime { get; set; }
        public long AllProductsDecodingTime { get; set; }
        public string AllProductsSearchQuery { get; set; }

        public long FeaturedProductsRetrievalTime { get; set; }
        public int FeaturedProductsElasticSearchTime { get; set; }
        public long FeaturedProductsDecodingTime { get; set; }
        public string FeaturedProductsSearchQuery { get; set; }

        public long TotalTime { get; set; }
    }
}
