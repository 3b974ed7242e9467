namespace MelraDex.Elastic.Core.SearchModels
{
    /// <summary>
    /// Id and name pair that is nested inside an article.
    /// </summary>
    public class SearchArticleTypeModel
    {
        #region Properties

        /// <summary>
        /// MelraDex Database article type Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// MelraDex Database article type name
        /// </summary>
        public string Name { get; set; }

        #endregion
    }
}
