/*
 * Pairs an Author entity with an article id in one serializable object.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class AuthorInformation
    {
        public Author Author { get; set; }
        public int ArticleId { get; set; }
    }
}
