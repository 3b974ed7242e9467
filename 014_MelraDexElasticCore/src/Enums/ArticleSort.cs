namespace MelraDex.Elastic.Core.Enums
{
    /// <summary>
    /// Enum that represents the different article sort options available. 
    /// </summary>
    public enum ArticleSort
    {
        /// <summary>
        /// No sort
        /// </summary>
        None = 0,

        /// <summary>
        /// Sort by Title.
        /// </summary>
        Title = 1,

        /// <summary>
        /// Sort by date Published.
        /// </summary>
        DatePublished = 2,

        /// <summary>
        /// Sort by number of times the article has been commented on.
        /// </summary>
        NumberOfComments = 3,

        /// <summary>
        /// Sort by the number of times the article has been viewed in the past week.
        /// </summary>
        NumberOfViewsForWeek = 4,

        /// <summary>
        /// Sort by the number of times an article has been viewed.
        /// </summary>
        NumberOfViewsAll = 5,

        /// <summary>
        /// Sort by relevance score.
        /// </summary>
        Relevance = 6,

        /// <summary>
        /// Sort by relevance.
        /// </summary>
        CategoryRelevance = 7,

        /// <summary>
        /// Sort by search option number.
        /// </summary>
        SearchOption = 8,

        /// <summary>
        /// Sort by Associate Content Sort Order.
        /// </summary>
        AssociateContentSortOrder = 9
    }
}
