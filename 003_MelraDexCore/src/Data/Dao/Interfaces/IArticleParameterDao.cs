/*
 * Extends IDao<ArticleParameter> with a parameterless read of all article parameters and a delete
 * keyed by site id.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IArticleParameterDao : IDao<ArticleParameter>
    {
        ArticleParameterCollection GetArticleParameters();

        void DeleteArticleParameter(int siteId);
    }
}
