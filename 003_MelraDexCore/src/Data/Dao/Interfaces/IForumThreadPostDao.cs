/*
 * Declares ForumThreadPost access over IDao: paged posts of a thread with a sort direction flag,
 * the latest post of a thread or topic, and post counts per thread or user. It also has filtered
 * post lists, plus a status update and a site delete marked ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IForumThreadPostDao: IDao<ForumThreadPost>
    {
        ForumThreadPostCollection GetForumThreadPostsWithPaging
            (
                int threadId,
                int startIndex, int endIndex, bool sortInAscendingOrder
            );

        ForumThreadPost GetMostRecentPostForThread(int threadId);

        ForumThreadPost GetMostRecentPostForTopic(int topicId);

        int GetNoOfPosts(int threadId);

        int GetNoOfPostsByUser(int userId);

        /// <summary>
        /// The nullable topic, thread, post and date filters may be passed as null. The retrieval
        /// option, paging bounds and site id are required.
        /// </summary>
        ForumThreadPostCollection GetThreadPosts(
                                                    int retrievalOption, int? topicId, int? threadId, int? postId,
                                                    System.DateTime? fromDate, System.DateTime? toDate,
                                                    int startIndex, int endIndex, int siteId);
 
        [ClearCache(false)]
        void UpdatePostStatus(int threadId, bool enabled);
      
        [ClearCache(false)]
        void DeleteForumThreadPosts(int siteId);

        /// <summary>
        /// Overload keyed by a public user id, with row indexes instead of the filter set above.
        /// </summary>
        ForumThreadPostCollection GetThreadPosts(int publicUserId, int startRowIndex, int endRowIndex);

        ForumThreadPostCollection GetForumPosts(int threadId);
    }
}
