/*
 * Holds an article together with one comment as a plain serializable pair.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ArticleCommentInformation
    {
        public Article Article { get; set; }
        public ArticleComment Comment { get; set; }
    }
}
