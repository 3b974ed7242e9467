/*
 * A plain ordered collection of ArticleDetail objects with no added behavior.
 */
using System.Collections.ObjectModel;

namespace MelraDex.Core.Templating
{
    public class ArticleDetailCollection : Collection<ArticleDetail>
    {
        public ArticleDetailCollection()
        {
        }
    }
}
