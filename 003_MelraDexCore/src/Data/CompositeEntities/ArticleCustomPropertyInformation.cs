/*
 * Pairs an article with a collection of custom properties. The collection is created with the
 * object and has only a getter, so callers add to it rather than replace it.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ArticleCustomPropertyInformation
    {
        private ArticleCustomPropertyCollection _articleCustomPropertyCollection = new ArticleCustomPropertyCollection();

        public Article Article { get; set; }
        public ArticleCustomPropertyCollection ArticleCustomProperties { get { return _articleCustomPropertyCollection; } }
    }
}
