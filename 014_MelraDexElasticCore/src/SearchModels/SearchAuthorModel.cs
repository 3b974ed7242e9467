namespace MelraDex.Elastic.Core.SearchModels
{
    /// <summary>
    /// An author carries the shared site, content and URL fields from SearchBaseModel.
    /// </summary>
    public class SearchAuthorModel : SearchBaseModel
    {
        #region Properties

        /// <summary>
        /// FirstName
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// LastName
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }

        #endregion
    }
}
