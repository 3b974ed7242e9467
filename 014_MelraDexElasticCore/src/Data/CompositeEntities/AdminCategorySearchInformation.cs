namespace MelraDex.Elastic.Core.Data.CompositeEntities
{
    using System;

    using MelraDex.Elastic.Core.QueryBuilders.Document;

    /// <summary>
    /// Entity class to hold the Search Results and controls for the Category page search
    /// </summary>
    [Serializable()]
    public class AdminCategorySearchInformation
    {
        /// <summary>
        /// Gets or sets AllProductResults
        /// </summary>
        public CategoryProductResultDocument AllProductResults { get; set; }

        /// <summary>
        /// Gets or sets FeaturedProductsResults
        /// </summary>
        public CategoryProductResultDocument FeaturedProductsResults { get; set; }

        /// <summary>
        /// Gets or sets AllProductsRetrievalTime
        /// </summary>
        public long AllProductsRetrievalTime { get; set; }

        /// <summary>
        /// Gets or sets AllProductsElasticSearchTime
        /// </summary>
        public int AllProductsElasticSearchTime { get; set; }

        /// <summary>
        /// Gets or sets AllProductsDecodingTime
        /// </summary>
        public long AllProductsDecodingTime { get; set; }

        /// <summary>
        /// Gets or sets AllProductsSearchQuery
        /// </summary>
        public string AllProductsSearchQuery { get; set; }

        /// <summary>
        /// Gets or sets FeaturedProductsRetrievalTime
        /// </summary>
        public long FeaturedProductsRetrievalTime { get; set; }

        /// <summary>
        /// Gets or sets FeaturedProductsElasticSearchTime
        /// </summary>
        public int FeaturedProductsElasticSearchTime { get; set; }

        /// <summary>
        /// Gets or sets FeaturedProductsDecodingTime
        /// </summary>
        public long FeaturedProductsDecodingTime { get; set; }

        /// <summary>
        /// Gets or sets FeaturedProductsSearchQuery
        /// </summary>
        public string FeaturedProductsSearchQuery { get; set; }

        /// <summary>
        /// Gets or sets TotalTime
        /// </summary>
        public long TotalTime { get; set; }
    }
}
