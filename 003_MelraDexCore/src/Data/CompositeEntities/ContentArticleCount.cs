/*
 * Holds the name and id of a content item with the number of articles counted for it.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ContentArticleCount
    {
        public string ContentName { get; set; }
        public int ContentId { get; set; }
        public int ArticleCount { get; set; }
    }
}
