using System;
using System.Linq;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// The IForumService interface.
    /// </summary>
    public interface IForumService
    {
        #region Public Methods

        #region Add/Update Methods

        #region SaveForumTopic Method

        /// <summary>
        /// The SaveForumTopic method saves the specified forum topic information.
        /// </summary>
        /// <param name="forumTopic">The forum topic data collection.</param>
        /// <param name="url">The url data collection corresponding to the forum.</param>
        void SaveForumTopic(ForumTopic forumTopic, string url);

        #endregion

        #region SaveForumThread Method

        /// <summary>
        /// The SaveForumThread method saves the specified forum thread information.
        /// </summary>
        /// <param name="forumThread">ForumThread entity.</param>
        /// <param name="fixedUrl">Url associated with the forum thread.</param>
        void SaveForumThread(ForumThread forumThread, string fixedUrl);

        #endregion

        #region SaveForumThreadPost Method

        /// <summary>
        /// The SaveForumThreadPost method saves the specified forum thread post information.
        /// </summary>
        /// <param name="forumThreadPost">ForumThreadPost entity.</param>
        void SaveForumThreadPost(ForumThreadPost forumThreadPost);

        #endregion 

        #region SaveForumThreadPostSendMail Method

        /// <summary>
        /// The SaveForumThreadPostSendMail method.
        /// </summary>
        /// <param name="forumThreadPost">The forum thread post.</param>
        void SaveForumThreadPostSendMail(ForumThreadPost forumThreadPost);

        #endregion

        #endregion

        #region Get Methods

        #region GetForumTopics Method

        /// <summary>
        /// The GetForumTopics method retrieves the forum topics in the database for the specified site.
        /// </summary>
        /// <returns>ForumTopicCollection.</returns>
        ForumTopicCollection GetForumTopics(int siteId);        

        #endregion

        #region GetForumTopic Method

        /// <summary>
        /// The GetForumTopic method retrieves the specified forum topic information.
        /// </summary>
        /// <param name="forumTopicId">The topic id for which the information is to be retrieved.</param>
        /// <returns>ForumTopic.</returns>
        ForumTopic GetForumTopic(int forumTopicId);       

        #endregion

        #region GetNoOfThreads Method

        /// <summary>
        /// The GetNoOfThreads method retrieves the total number of threads in the forum topic.
        /// </summary>
        /// <param name="forumTopicId">The forum topic for which the total number of threads are retrieved.</param>
        /// <returns>The number of threads in the forum topic.</returns>
        int GetNoOfThreads(int forumTopicId);

        #endregion

        #region GetForumThread Method

        /// <summary>
        /// The method returns the forum thread for the corresponding forum thread id.
        /// </summary>
        /// <param name="forumThreadId">The forum thread id.</param>
        /// <returns>ForumThread.</returns>
        ForumThread GetForumThread(int forumThreadId);

        #endregion

        #region GetForumThreads Methods

        #region GetForumThreads(int) Method

        /// <summary>
        /// The GetForumThreads method retrieves all the threads under the specified forum topic.
        /// </summary>
        /// <param name="forumTopicId">The forum topic.</param>
        /// <returns>Collection of forum threads.</returns>
        ForumThreadCollection GetForumThreads(int forumTopicId);

        #endregion

        #region GetForumThreads(int selectedOption, int? topicId, int? threadId, DateTime? fromDate, DateTime? toDate, int startIndex, int endIndex) Method

        /// <summary>
        /// The GetForumThreads returns a collection of forum threads that match the specified
        /// criteria.
        /// </summary>
        /// <param name="selectedOption">
        /// The selected Option specified whether the fromDate, toDate are to considered
        /// or whether the user whishes to search forum threads from topics. 
        /// If <param name="selectedOption"> is 0, the records are retrieved from the forum threads 
        /// in the forum topic specified.
        /// If <param name="selectedOption"> is 1, records are retrieved from all the threads in the database.
        /// </param>
        /// <param name="topicId">Forum Topic Id.</param>
        /// <param name="threadId">The current thread id. This is used to retreive all the threads emailed within the same date as the current thread.</param>
        /// <param name="fromDate">The earliest date to fetch the threads</param>
        /// <param name="toDate">The latest date to fetch the threads</param>
        /// <returns>Collection of ForumThreads</returns>
        ForumThreadCollection GetForumThreads(int selectedOption, int? topicId, int? threadId, DateTime? fromDate, DateTime? toDate, int startIndex, int endIndex, int siteId);

        #endregion
        #endregion

        #region Get RegisteredUserForEmailAlert Method

        /// <summary>
        /// The GetRegisteredUsersForEmailAlert method retrieves the user information(firstname, middlename, lastname and email) of all
        /// registered users in the database who want to recieve email alerts.
        /// </summary>
        /// <returns>Collection of user information.</returns>
        UserForumThreadCollection GetRegisteredUsersForEmailAlert(int forumThreadId);

        #endregion

        #region GetForumThreadPost Method

        /// <summary>
        /// The GetForumThreadPost method retrieves the specified forum thread post data.
        /// </summary>
        /// <param name="forumThreadPostId">The thread post id for which the forum thread posts are retrieved.</param>
        /// <returns>ForumThreadPost.</returns>
        ForumThreadPost GetForumThreadPost(int forumThreadPostId);

        #endregion

        #region GetMostRecentPostForThread Method

        /// <summary>
        /// The GetMostRecentPostForThread method retrieves the most recent post and the corresponding post creater
        /// information for the specified forum thread.
        /// </summary>
        /// <param name="forumThreadId">The thread id for which the forum thread posts are retrieved.</param>
        /// <returns>ForumThreadPost.</returns>
        ForumThreadPost GetMostRecentPostForThread(int forumThreadId);

        #endregion

        #region GetMostRecentPostForForum Method

        /// <summary>
        /// The GetMostRecentPostForForum method retrieves the most recent post and the corresponding post creater
        /// information for the specified forum.
        /// </summary>
        /// <param name="forumTopicId">The forum id for which the forum thread posts are retrieved.</param>
        /// <returns>ForumThreadPost.</returns>
        ForumThreadPost GetMostRecentPostForTopic(int forumTopicId);

        #endregion

        #region GetNoOfPosts Method

        /// <summary>
        /// The GetNoOfPosts method retrieves the total number of posts for the corresponding thread id.
        /// </summary>
        /// <param name="forumThreadId">The thread id for which the forum thread posts are retrieved.</param>
        /// <returns>The number of posts for the corresponding thread id.</returns>
        int GetNoOfPosts(int forumThreadId);

        #endregion

        #region GetNoOfPostsByUser Method

        /// <summary>
        /// The GetNoOfPostsByUser method retrieves the total number of posts made by the
        /// specified user.
        /// </summary>
        /// <param name="userId"> The user id.</param>
        /// <returns>The number of posts for the corresponding userId.</returns>
        int GetNoOfPostsByUser(int userId);

        #endregion

        #region GetThreadPosts Method

        /// <summary>
        /// The GetThreadPosts method returns a collection of thread posts. If the 
        /// value passed for option is 0 then all the forum.
        /// </summary>
        /// <param name="option">
        /// The "Option" specified whether the fromDate, toDate are to considered
        /// or whether the user whishes to search forum threads from topics. 
        /// If <param name="option"> is 0, the forum thread posts are retrieved from the forum threads 
        /// in the forum topic specified.
        /// If <param name="option"> is 1, all the forum thread posts are returned in the order in which the latest post occured within the topic.
        /// If <param name="option"> is 2, the forum thread posts are retrieved from the forum threads 
        /// within the topic, from the specified date. If the toDate parameter in the criteria
        /// is not null or empty then all the threads within the date range are returned.
        /// </param>
        /// <param name="topicId">
        /// Forum topic Id, selectedOption takes into consideration the topic id for
        /// selected topic taken from the FourmTopic object.
        /// </param>				
        /// <returns>Collection of ForumThreadPosts.</returns>        
        ForumThreadPostCollection GetThreadPosts(int option, int? topicId, int? threadId, int? postId, DateTime? fromDate, DateTime? toDate, int startIndex, int endIndex, int siteId);

        #endregion

        #region GetUserForumThreadByUserId Method

        /// <summary>
        /// This method returns the entity userForumThread for the specified user id.
        /// </summary>
        UserForumThread GetUserForumThreadByUserId(int userId, int threadId);

        #endregion

        #region GetForumThreadPostsWithPaging Method

        /// <summary>
        /// The GetForumThreadPostsWithPaging method retrieves all the posts under the specified forum thread with paging.
        /// </summary>
        /// <param name="forumThreadId">The thread id for which the posts are to be fetched.</param>
        /// <param name="startIndex">The start index of the record to be fetched.</param>
        /// <param name="endIndex">The end index of the record to be fetched.</param>
        /// <param name="sortInAscendingOrder">The sortInAscendingOrder that specifies whether or not the thread posts are
        /// to be sorted in ascending order of thread posts time.</param>
        /// <returns>Collection of forum thread posts.</returns>
        ForumThreadPostCollection GetForumThreadPostsWithPaging(int forumThreadId, int startIndex, int endIndex, bool sortInAscendingOrder);

        #endregion

        #endregion

        #region Delete Methods

        #region DeleteForumTopic Method

        /// <summary>
        /// The DeleteForumTopic method flags the forum topic corresponding to 
        /// the forum topic id as IsDeleted and also flags all the threads under the topic.
        /// </summary>
        /// <param name="forumTopicId">Forum topic id.</param>
        void DeleteForumTopic(int forumTopicId);

        #endregion

        #region DeleteForumTopics Method

        /// <summary>
        /// The DeleteForumTopics method flags the all the forum topics and all threads under the topic as deleted in the database.
        /// </summary>
        void DeleteForumTopics(int siteId);

        #endregion

        #region DeleteForumThread Method

        /// <summary>
        /// The DeleteForumThread method flags the forum thread as IsDeleted and also flags all the posts under the specified thread.
        /// </summary>
        /// <param name="forumThreadId">The forum thread id.</param>
        void DeleteForumThread(int forumThreadId);

        #endregion

        #region DeleteForumThreads Method

        /// <summary>
        /// The DeleteForumThreads flags all posts under the threads within the topic as IsDeleted.
        /// </summary>
        /// <param name="siteId">The site identifier.</param>
        void DeleteForumThreads(int siteId);

        #endregion

        #region DeleteForumThreadPost Method

        /// <summary>
        /// The DeleteForumThreadPost method flags the specified forum thread post as deleted in the database.
        /// </summary>
        /// <param name="forumThreadPostId">The forum thread post id.</param>
        void DeleteForumThreadPost(int forumThreadPostId);

        #endregion

        #region DeleteForumThreadPosts Method

        /// <summary>
        /// The DeleteForumThreadPosts method flags all the thread posts as deleted for the specified site.
        /// </summary>
        /// <param name="siteId">The site identifier.</param>
        void DeleteForumThreadPosts(int siteId);

        #endregion

        #region DeleteUserForumThreads Method

        /// <summary>
        /// The DeleteUserForumThreads method flags all the user to thread references as deleted for the specified site.
        /// </summary>
        /// <param name="siteId">The site identifier.</param>
        void DeleteUserForumThreads(int siteId);

        #endregion

        #endregion

        #region UpdatePostStatus Method        
        /// <summary>
        /// The UpdatePostStatus method changes the enabled status for forum thread post.
        /// </summary>
        /// <param name="threadId">The thread id for which the enabled status of thread post is being updated.</param>
        /// <param name="enabled">The flag which indicates whether or not the thread post is enabled.</param>
        void UpdatePostStatus(int threadId, bool enabled);

        #endregion

        #region Mobile
        /// <summary>
        /// Unlike the nine-argument GetThreadPosts, this overload selects posts by public user id
        /// and is paged by start and end row index.
        /// </summary>
        ForumThreadPostCollection GetThreadPosts(int publicUserId, int startRowIndex, int endRowIndex);
        #endregion

        #region Thread Methods
        /// <summary>
        /// Saves a link between a user and a thread. GetUserForumThreadByUserId reads it back.
        /// </summary>
        void SaveUserForumThread(UserForumThread userForumThread);

        /// <summary>
        /// Removes a thread together with its posts, as one call.
        /// </summary>
        void DeleteThreadAndPosts(int threadId);

        /// <summary>
        /// Removes the threads of a single topic rather than of a site.
        /// </summary>
        void DeleteThreads(int forumTopicId);

        /// <summary>
        /// Moves threads from the old topic to the new topic, in that argument order. Swapping the
        /// two ids moves them the wrong way.
        /// </summary>
        void MoveThreads(int oldTopicId, int newTopicId);

        #endregion

        #endregion
    }
}
