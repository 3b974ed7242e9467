namespace MelraDex.Elastic.Core.SearchModels
{
    /// <summary>
    /// Article section; PageNumber orders sections within an article.
    /// </summary>
    public class SearchSectionModel : SearchBaseModel
    {
        #region Properties

        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// PageNumber
        /// </summary>
        public int PageNumber { get; set; }

        #endregion
    }
}
