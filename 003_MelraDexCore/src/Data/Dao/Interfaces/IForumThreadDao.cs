/*
 * Declares ForumThread data access over IDao. It covers thread lists per topic or site, paged or
 * not, search and recent-thread queries, and counts. It also has a search-content flag update,
 * plus deletes and a move between topics marked ClearCache(false). GetEnableForumThreads is
 * overloaded: one form takes a query object, the other explicit paging and sort arguments.
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IForumThreadDao: IDao<ForumThread>
    {
        ForumThreadCollection GetForumThreads(int forumTopicId);

        ForumThreadCollection GetForumThreadsWithPaging(int forumTopicId, int startIndex, int endIndex);

        /// <summary>
        /// The only member here marked NoCache. It returns ForumThreadInformationCollection rather
        /// than ForumThreadCollection.
        /// </summary>
        [NoCache]
        ForumThreadInformationCollection GetEnableForumThreads(ForumThreadListQueryParameter queryParameter);

        ForumThreadCollection GetEnableForumThreads(int startIndex, int endIndex, string sortBy, string sortOrder);

        ForumThreadCollection GetUnindexedForumThreads(string forumIds, int batchSize);

        int GetNoOfThreads(int forumTopicId);

        /// <summary>
        /// Takes the flag value explicitly, so the same call can set or clear it.
        /// </summary>
        void UpdateForumThreadSearchContentModified(int threadId, bool searchContentModified);

        ForumThreadCollection GetUnindexedForumThreadsWithPaging(int siteId, int startIndex, int endIndex);
      
        [ClearCache(false)]
        void DeleteThreads(int forumTopicId);

        [ClearCache(false)]
        void MoveThreads(int oldForumTopicId, int newForumTopicId);

        /// <summary>
        /// Overload with a retrieval option and nullable topic, thread and date filters, so a
        /// caller may pass any of these as null. Paging bounds and site id are required.
        /// </summary>
        ForumThreadCollection GetForumThreads(int retrievalOption, int? topicId, int? threadId,
                                              System.DateTime? fromDate, System.DateTime? toDate,
                                              int startIndex, int endIndex, int siteId);

        [ClearCache(false)]
        void DeleteThreadAndPosts(int threadId);
   
        [ClearCache(false)]
        void DeleteForumThreads(int siteId);
 
        ForumThreadCollection GetEnableForumThreadsBySiteId(int startIndex, int endIndex, string sortBy, string sortOrder, int siteId);

        ForumThreadInformationCollection GetMostRecentForumThreadsBySiteIdNoofDays(int startIndex, int endIndex, string sortBy, string sortOrder, int siteId, int noofDays);

        ForumThreadCollection GetMostRecentForumThreadBySiteIdNoofDays(int siteId, int noOfDays);

        ForumThreadCollection GetForumThreads(string forumThreadIds);

        ForumThreadCollection GetForumThreadsBySearchTextSiteIdPageSize(int siteId, int pageSize, string searchText);
    }
}
