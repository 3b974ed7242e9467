/*
 * Declares HttpAlias access over IDao: every alias, the aliases of one site, the primary alias of
 * a site, and a site delete marked ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IHttpAliasDao: IDao<HttpAlias>
    {
        HttpAliasCollection GetHttpAliasCollection();

        HttpAliasCollection GetHttpAliasCollectionBySiteId(int siteId);

        [ClearCache(false)]
        void DeleteHttpAliasList(int siteId);

        HttpAlias GetPrimaryHttpAlias(int siteId);
    }
}
