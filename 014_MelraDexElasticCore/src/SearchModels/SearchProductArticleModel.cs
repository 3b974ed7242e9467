namespace MelraDex.Elastic.Core.SearchModels
{
    /// <summary>
    /// Article linked to a product, with Count holding the number of articles associated with that
    /// product.
    /// </summary>
    public class SearchProductArticleModel
    {
        #region Properties

        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// ContentName
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Number of articles associated with a Product
        /// </summary>
        public int Count { get; set; }

        #endregion
    }
}
