using System;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Summary description for IActionDao
    /// </summary>
    public interface IActionDao : IDao<Entities.Action>
    {
        /// <summary>
        /// Removing a site's actions changes cached data, so the cache is cleared after the call.
        /// </summary>
        [MelraDex.Core.Caching.ClearCache(false)]
        void DeleteActionsBySiteId(int siteId);

        ActionCollection GetActionsBySiteId(int siteId);

        ActionCollection GetActionsBySiteIdActionType(int siteId, ActionType actionType);

        Entities.Action GetAction(int siteId, ActionType actionType, string name);

        Entities.Action GetAction(int siteId, string actionName);

        /// <summary>
        /// Reads at most limit actions; it pairs with UpdateModifiedStatusOfActions, which takes
        /// the processed ids as one string.
        /// </summary>
        ActionCollection GetUpdatedActions(int limit);

        void UpdateModifiedStatusOfActions(string actionIds, bool contentModified);

        /// <summary>
        /// This method returns the list of questionaire actions based on the site id
        /// </summary>
        /// <param name="siteId"></param>
        /// <returns></returns>
        ActionCollection GetQuestionaireTypeActions(int siteId);
    }
}
