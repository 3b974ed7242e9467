/*
 * Data access for ActionContent entities, which are keyed by content type, content id and action
 * id, with single, list, count and delete queries. The three delete methods carry ClearCache with
 * argument false for the caching layer, and none of the reading methods carry it. Several list
 * queries take many content ids packed into one string instead of a collection.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Summary description for IActionContentDao
    /// </summary>
    public interface IActionContentDao : IDao<ActionContent>
    {
        ActionContent GetActionContent( ContentType contentType, int contentId, int actionId);

        ActionContentCollection GetActionContents(ContentType contentType, int contentId);

        [MelraDex.Core.Caching.ClearCache(false)]
        void DeleteActionContentByContentTypeContentId(ContentType contentType, int contentId);

        [MelraDex.Core.Caching.ClearCache(false)]
        void DeleteActionContentBySiteId(int siteId);

        [MelraDex.Core.Caching.ClearCache(false)]
        void DeleteActionContentByVendorId(int vendorId);

        int GetActionContentCountByVendorId(int vendorId);
        ActionContentCollection GetActionContentList(ContentType contentType, string contentIds);

        ActionContentCollection GetEnabledActionContent(ContentType contentType, string contentIds);

        /// <summary>
        /// The two dictionary queries take the same two arguments in opposite order, so check the
        /// order when calling either one.
        /// </summary>
        Dictionary<int, ActionContentCollection> GetVendorLevelActionContentInformation( ContentType contentType,string contentIds);
        Dictionary<int, ActionContentCollection> GetCategoryLevelActionContentInformation(string contentIds,ContentType contentType);
    }
}
