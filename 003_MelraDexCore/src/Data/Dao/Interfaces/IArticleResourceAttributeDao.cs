/*
 * Extends IDao<ArticleResourceAttribute> with reading a resource's attributes and deleting
 * attributes per resource, per article or per site.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IArticleResourceAttributeDao : IDao<ArticleResourceAttribute>
    {
        ArticleResourceAttributeCollection GetResourceAttribute(int resourceId);
        void DeleteByResourceId(int resourceId);
        void DeleteByArticleId(int articleId);
        void DeleteResourceAttribute(int siteId);
    }
}
