/*
 * Declares ForumTopic access over IDao. It reads a site's topics, all or only enabled ones, each
 * with a paged variant. It also looks up topics by an id string or by search text with a page
 * size, and has a site delete marked ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IForumTopicDao: IDao<ForumTopic>
    {
        ForumTopicCollection GetForumTopics(int siteId);

        ForumTopicCollection GetForumTopicsWithPaging(int siteId,
                                                      int startIndex,
                                                      int endIndex);
 
        ForumTopicCollection GetEnableForumTopics(int siteId);
      
        [ClearCache(false)]
        void DeleteForumTopics(int siteId);
       
        ForumTopicCollection GetEnableForumTopicsWithPaging(int siteId, int startIndex, int endIndex);
        ForumTopicCollection GetForumTopics(string forumTopicIds);
        ForumTopicCollection GetForumTopicsBySearchTextSiteIdPageSize(int siteId, int pageSize, string searchText);
    }
}
