/*
 * Declares MenuAction access over IDao: the actions of a site, one action by type within a site,
 * and a site delete marked ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IMenuActionDao: IDao<MenuAction>
    {
        MenuActionCollection GetMenuActionListBySiteId(int siteId);

        MenuAction GetMenuActionByType(MenuActionType actionType, int siteId);
        [ClearCache(false)]
        void DeleteMenuActionsBySiteId(int siteId);
    }
}
