/*
 * Declares PageParameter access over IDao: one parameter of a page by ParameterType, all
 * parameters of a page, and a site delete marked ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IPageParameterDao: IDao<PageParameter>
    {
        PageParameter GetParameter(int pageId, ParameterType parameterType);
        PageParameterCollection GetPageParameters(int pageId);
        [ClearCache(false)]
        void DeletePageParameterListBySiteId(int siteId);
    }
}
