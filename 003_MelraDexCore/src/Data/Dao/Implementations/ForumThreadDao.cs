using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// This class is responsible for performing Database Operations related to the ForumThread entity.  
    /// </summary>
    [Interceptor(typeof(Caching.CachingInterceptor))]
    public sealed class ForumThreadDao : BaseDao<ForumThread>, IForumThreadDao
    {
        /// <summary>
        /// Gets the name of the insert stored procedure.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "publicForum_AddForumThread";
            }
        }
        /// <summary>
        /// Gets the name of the select stored procedure.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicForum_GetForumThreadDetail";
            }
        }
        /// <summary>
        /// Gets the name of the update stored procedure.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminForum_UpdateForumThread";
            }
        }
        /// <summary>
        /// Gets the name of the delete stored procedure.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminForum_DeleteForumThread";
            }
        }

        /// <summary>
        /// Populates a <see cref="ForumThread"/> entity from a <see cref="NullableDataReader"/>.
        /// </summary>
        /// <param name="reader">The source <see cref="NullableDataReader"/> to populate from.</param>
        /// <param name="entity">The target <see cref="ForumThread"/> to be populated.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ForumThread entity)
        {
            base.PopulateEntityFromReader(reader, entity); // important to call the base-class implementation

            // populate all entity's properties from reader
            entity.TopicId = reader.GetInt32("forum_topic_id");
            // user_id is read as nullable because a thread may have no user, for example when it
            // is posted by a public user.
            entity.UserId = reader.GetNullableInt32("user_id");
            entity.Title = reader.GetString("title");
            entity.Status = reader.GetInt32("status");
            entity.IsPublicUser = reader.GetBoolean("is_public_user");
        }

        /// <summary>
        /// Populates a <see cref="DbCommand"/> parameter's list based on the specified <see cref="Database"/>
        /// </summary>
        /// <param name="db"><see cref="Database"/> that contains the list of <see cref="Parameter"/>.</param>
        /// <param name="command"><see cref="DbCommand"/> where <see cref="Parameter"/> is to be added.</param>
        /// <param name="entity"><see cref="ForumThread"/> that provides the data for <see cref="Parameter"/>.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ForumThread entity)
        {
            base.PopulateParametersFromEntity(db, command, entity); // important to call the base-class implementation

            // populate command's parameters from entity
            db.AddInParameter(command, "forumTopicId", DbType.Int32, entity.TopicId);
            // UserId may be null; the parameter is still added, so the procedure receives a null
            // value rather than a missing parameter.
            db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);
            db.AddInParameter(command, "title", DbType.String, entity.Title);
            db.AddInParameter(command, "status", DbType.Int32, entity.Status);
            db.AddInParameter(command, "isPublicUser", DbType.Boolean, entity.IsPublicUser);
        }
        /// <summary>
        /// Gets the list of threads.
        /// </summary>
        /// <param name="queryParameter">query parameter object.</param>
        /// <returns>The <see cref="ForumThreadInformationCollection"/>.</returns>
        public ForumThreadInformationCollection GetEnableForumThreads(ForumThreadListQueryParameter queryParameter)
        {
            // The generated SQL text is run by a general procedure, so the selected columns must
            // include every name read below plus the base columns.
            string sql = ForumThreadQueryBuilder.GenerateSql(queryParameter);
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
            db.AddInParameter(dbCommand, "query", DbType.String, sql);
            // Size 4 matches the byte width of an Int32 output value.
            db.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

            ForumThreadInformationCollection forumThreadInformationCollection = new ForumThreadInformationCollection();
            {
                using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        ForumThreadInformation forumThreadInformation = new ForumThreadInformation();
                        forumThreadInformation.ForumThread = new ForumThread();
                        // Thread fields come from the same row as the joined topic and author
                        // columns, so one row yields the whole information object.
                        this.PopulateEntityFromReader(reader, forumThreadInformation.ForumThread);
                        forumThreadInformation.ForumTopicTitle = reader.GetString("topic_title");
                        forumThreadInformation.LastPostAuthor = reader.GetString("post_author");
                        // Null when the thread has no post date to report.
                        forumThreadInformation.LastPostModifiedDate = reader.GetNullableDateTime("last_post_date");
                        forumThreadInformation.PostCount = reader.GetInt32("post_count");
                        forumThreadInformation.ThreadAuthor = reader.GetString("thread_author");
                        forumThreadInformationCollection.Add(forumThreadInformation);
                    }
                }
                // get total count
                forumThreadInformationCollection.TotalCount = (int?)db.GetParameterValue(dbCommand, "totalCount");
            }

            return forumThreadInformationCollection;
        }
        /// <summary>
        /// Gets a list of <see cref="ForumThread"/> paginated.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <returns>A list of <see cref="ForumThread"/> entity.</returns>
        public ForumThreadCollection GetEnableForumThreads(int startIndex, int endIndex, string sortBy, string sortOrder)
        {

            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicForum_GetForumThreadsList");
            db.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            // sortBy and sortOrder go through as strings; which values are accepted is decided by
            // the procedure.
            db.AddInParameter(dbCommand, "sortBy", DbType.String, sortBy);
            db.AddInParameter(dbCommand, "sortOrder", DbType.String, sortOrder);
            // rowCount is the total across all pages, not the number of rows returned for this
            // range.
            db.AddOutParameter(dbCommand, "rowCount", DbType.Int32, 4);

            ForumThreadCollection threads = new ForumThreadCollection();
            {
                using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        ForumThread thread = new ForumThread();
                        this.PopulateEntityFromReader(reader, thread);
                        threads.Add(thread);
                    }
                }

                // get number of rows from reader
                threads.TotalCount = (int?)db.GetParameterValue(dbCommand, "rowCount");
            }

            return threads;
        }

        /// <summary>
        /// Gets the ForumThread based on ForumTopicId
        /// </summary>
        /// <param name="forumTopicId">forumTopicId.</param>
        /// <returns>A List of ForumThread entity.</returns>
        public ForumThreadCollection GetForumThreads(int forumTopicId)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminForum_GetForumThreadByForumTopicIdList");
            db.AddInParameter(dbCommand, "forumTopicId", DbType.Int32, forumTopicId);

            ForumThreadCollection forumThreads = new ForumThreadCollection();
            {
                using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        ForumThread forumThread = new ForumThread();
                        this.PopulateEntityFromReader(reader, forumThread);
                        forumThreads.Add(forumThread);
                    }
                }
            }

            return forumThreads;
        }
        /// <summary>
        /// Gets a list of <see cref="ForumThread"/> based on the siteId with paginated.
        /// </summary>
        /// <param name="siteId">The siteId.</param>
        /// <param name="startIndex">The starting index.</param>
        /// <param name="endIndex">The ending index.</param>
        /// <returns>A list of <see cref="ForumThread"/> entity.</returns>
        public ForumThreadCollection GetUnindexedForumThreadsWithPaging(int siteId, int startIndex, int endIndex)
        {

            // Only threads not yet indexed for the given site are returned, in the range from
            // startIndex to endIndex.
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminPlatform_GetUnindexedForumThreadsBySiteIdWithPagingList");
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            db.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);


            // No total count is requested here, so TotalCount is left at its default.
            ForumThreadCollection threads = new ForumThreadCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ForumThread thread = new ForumThread();
                    this.PopulateEntityFromReader(reader, thread);
                    threads.Add(thread);
                }
            }
            return threads;
        }

        /// <summary>
        /// Gets the list of threads.
        /// </summary>
        /// <param name="forumIds">List of topic ids</param>
        /// <param name="batchSize">batch Size</param>        
        /// <returns>A list of<see cref="ForumThread" />. entities.</returns>
        public ForumThreadCollection GetUnindexedForumThreads(string forumIds, int batchSize)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicForums_GetForumThreadsToIndexInSearchProviderList");
            // forumIds is passed as a single delimited string; its format is parsed by the
            // procedure.
            db.AddInParameter(dbCommand, "forumTopicIds", DbType.String, forumIds);
            db.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);
            // Declared with size 0, unlike the other count parameters; for an Int32 the size has
            // no effect on the value.
            db.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 0);

            ForumThreadCollection forumThreads = new ForumThreadCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ForumThread forumThread = new ForumThread();
                    this.PopulateEntityFromReader(reader, forumThread);
                    forumThreads.Add(forumThread);
                }
            }
            // Read after the reader closes; gives the total of threads still waiting, which may
            // exceed batchSize.
            forumThreads.TotalCount = (int?)db.GetParameterValue(dbCommand, "totalCount");
            return forumThreads;
        }
        /// <summary>
        /// Updates the forum thread search content modified.
        /// </summary>
        /// <param name="threadId">The thread id.</param>
        /// <param name="searchContentModified">if set to <c>true</c> [search content modified].</param>
        public void UpdateForumThreadSearchContentModified(int threadId, bool searchContentModified)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminForum_UpdateForumThreadSearchContentModified");
            db.AddInParameter(dbCommand, "forumThreadId", DbType.Int32, threadId);
            // Setting the flag to true marks the thread for the indexing batch above; false clears
            // it after indexing.
            db.AddInParameter(dbCommand, "searchContentModified", DbType.Boolean, searchContentModified);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Gets a list of <see cref="ForumThread"/> based on the topicId with paginated.
        /// </summary>
        /// <param name="forumTopicId">The topicId.</param>
        /// <param name="startIndex">The starting index.</param>
        /// <param name="endIndex">The ending index.</param>
        /// <returns>A list of <see cref="ForumThread"/> entity.</returns>
        public ForumThreadCollection GetForumThreadsWithPaging(int forumTopicId, int startIndex, int endIndex)
        {

            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminForum_GetForumThreadByForumTopicIdWithPagingList");
            db.AddInParameter(dbCommand, "forumTopicId", DbType.Int32, forumTopicId);
            db.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            db.AddOutParameter(dbCommand, "rowCount", DbType.Int32, 4);


            ForumThreadCollection threads = new ForumThreadCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ForumThread thread = new ForumThread();
                    this.PopulateEntityFromReader(reader, thread);
                    threads.Add(thread);
                }
            }

            // get number of rows from reader
            threads.TotalCount = (int?)db.GetParameterValue(dbCommand, "rowCount");

            return threads;
        }

        /// <summary>
        /// Gets NoOfThreads
        /// </summary>
        public int GetNoOfThreads(int forumTopicId)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicForum_GetNoOfThreadsByTopicId");
            db.AddInParameter(dbCommand, "forumTopicId", DbType.Int32, forumTopicId);

            // Stays 0 when the procedure returns no row.
            int noOfThreads = 0;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                // Only the first row is read; any further rows are ignored.
                if (reader.Read())
                {
                    noOfThreads = reader.GetInt32("noOfThreads");
                }
            }

            return noOfThreads;
        }

        /// <summary>
        /// Deletes the forum threads of a topic.
        /// </summary>
        /// <param name="forumTopicId">The forum topic id.</param>
        public void DeleteThreads(int forumTopicId)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            // Deletes all threads of the topic in one call; any effect on their posts depends on
            // the procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("adminForum_DeleteThreadByTopicIdList");

            db.AddInParameter(dbCommand, "topicId", DbType.Int32, forumTopicId);
            
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Moves the forum threads from one topic to another.
        /// </summary>
        /// <param name="oldForumTopicId">The current forum topic id.</param>
        /// <param name="newForumTopicId">The target forum topic id.</param>
        public void MoveThreads(int oldForumTopicId, int newForumTopicId)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminForum_MoveThreadToTopicList");

            db.AddInParameter(dbCommand, "oldTopicId", DbType.Int32, oldForumTopicId);
            db.AddInParameter(dbCommand, "newTopicId", DbType.Int32, newForumTopicId);

            // Every thread of the old topic is reassigned; the old topic itself is not changed
            // here.
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Gets the forum threads based on user option ,Thread id ,topic ,from and to date with paging
        /// </summary>
        /// <param name="retrievalOption">retrieval Option</param>
        /// <param name="topicId">topic id </param>
        /// <param name="threadId">thread id</param>
        /// <param name="fromDate">from date</param>
        /// <param name="toDate">To date</param>
        /// <param name="startIndex">start index</param>
        /// <param name="endIndex">end index</param>
        /// <param name="siteId">Site id</param>
        /// <returns>list of forum threads</returns>
        public ForumThreadCollection GetForumThreads(int retrievalOption, int? topicId, int? threadId, DateTime? fromDate,
            DateTime? toDate, int startIndex, int endIndex, int siteId)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminForum_GetForumThreadByOptionPageList");

            // The option value chooses which of the optional filters the procedure applies.
            db.AddInParameter(dbCommand, "option", DbType.Int32, retrievalOption);
            // Filters without a value are not added at all, so the procedure must give these
            // parameters defaults; sending DBNull would differ from omitting them.
            if (topicId.HasValue)
            {
                db.AddInParameter(dbCommand, "topicId", DbType.Int32, topicId);
            }
            if (threadId.HasValue)
            {
                db.AddInParameter(dbCommand, "threadId", DbType.Int32, threadId);
            }
            if (fromDate.HasValue)
            {
                db.AddInParameter(dbCommand, "fromDate", DbType.DateTime, fromDate);
            }
            if (toDate.HasValue)
            {
                db.AddInParameter(dbCommand, "toDate", DbType.DateTime, toDate);
            }
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            db.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            db.AddOutParameter(dbCommand, "numberOfRows", DbType.Int32, 4);

            ForumThreadCollection forumThreads = new ForumThreadCollection();
            {
                using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        ForumThread forumThread = new ForumThread();
                        this.PopulateEntityFromReader(reader, forumThread);
                        forumThreads.Add(forumThread);
                    }
                }

                // get number of rows
                forumThreads.TotalCount = (int?)db.GetParameterValue(dbCommand, "numberOfRows");
            }

            return forumThreads;
        }

        /// <summary>
        /// Deletes the forum thread and its posts.
        /// </summary>
        /// <param name="threadId">The thread id.</param>
        public void DeleteThreadAndPosts(int threadId)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminForum_DeleteThreadAndPostByThreadIdList");

            db.AddInParameter(dbCommand, "threadId", DbType.Int32, threadId);

            // The thread and its posts are removed by a single procedure call, so callers need not
            // delete the posts first.
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Deletes the forum thread.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteForumThreads(int siteId)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminForum_DeleteForumThreadBySiteIdList");
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            // Removes every thread of the site; no count is returned.
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Gets the list of threads.
        /// </summary>
        /// <param name="startIndex">start index.</param>
        /// <param name="endIndex">end index.</param>
        /// <param name="sortBy">name of sort column.</param>
        /// <param name="sortOrder">order of sorting.</param>
        /// <returns>The <see cref="ForumThreadCollection"/>.</returns>
        public ForumThreadCollection GetEnableForumThreadsBySiteId(int startIndex, int endIndex, string sortBy, string sortOrder, int siteId)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicForum_GetEnableForumThreadsBySiteIdList");
            db.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            db.AddInParameter(dbCommand, "sortBy", DbType.String, sortBy);
            db.AddInParameter(dbCommand, "sortOrder", DbType.String, sortOrder);
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            // rowCount is the total of enabled threads for the site across all pages.
            db.AddOutParameter(dbCommand, "rowCount", DbType.Int32, 4);

            ForumThreadCollection threads = new ForumThreadCollection();
            {
                using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        ForumThread thread = new ForumThread();
                        this.PopulateEntityFromReader(reader, thread);
                        threads.Add(thread);
                    }
                }

                // get number of rows from reader
                threads.TotalCount = (int?)db.GetParameterValue(dbCommand, "rowCount");
            }

            return threads;
        }

        /// <summary>
        /// GetMostRecentForumThreadsBySiteIdNoofDays
        /// </summary>
        public ForumThreadInformationCollection GetMostRecentForumThreadsBySiteIdNoofDays(int startIndex, int endIndex, string sortBy, string sortOrder, int siteId, int noofDays)
        {
            // The paging, sort and day window are built into the SQL text rather than sent as
            // separate parameters.
            string sql = ForumPostListQueryBuilder.GenerateSql(startIndex, endIndex, sortBy, sortOrder, siteId, noofDays);
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
            db.AddInParameter(dbCommand, "query", DbType.String, sql);
            db.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

            ForumThreadInformationCollection forumThreadInformationCollection = new ForumThreadInformationCollection();
            {
                using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        ForumThreadInformation forumThreadInformation = new ForumThreadInformation();
                        forumThreadInformation.ForumThread = new ForumThread();
                        this.PopulateEntityFromReader(reader, forumThreadInformation.ForumThread);
                        forumThreadInformation.ForumTopicTitle = reader.GetString("topic_title");
                        forumThreadInformation.LastPostAuthor = reader.GetString("post_author");
                        // This query names the column last_post_modified_date, while the other
                        // builder uses last_post_date; each name must match its own generated SQL.
                        forumThreadInformation.LastPostModifiedDate = reader.GetNullableDateTime("last_post_modified_date");
                        forumThreadInformation.PostCount = reader.GetInt32("post_count");
                        forumThreadInformation.ThreadAuthor = reader.GetString("thread_author");

                        forumThreadInformationCollection.Add(forumThreadInformation);
                    }
                }

                // get number of rows from reader
                forumThreadInformationCollection.TotalCount = (int?)db.GetParameterValue(dbCommand, "totalCount");
            }

            return forumThreadInformationCollection;
        }

        /// <summary>
        /// GetMostRecentForumThreadBySiteIdNoofDays
        /// </summary>
        public ForumThreadCollection GetMostRecentForumThreadBySiteIdNoofDays(int siteId, int noOfDays)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            // Both noOfDays and siteId narrow the threads; rowCount carries the total of matches.
            DbCommand dbCommand = db.GetStoredProcCommand("publicForum_GetMostRecentEnableForumThreadCountBySiteIdDays");
            db.AddInParameter(dbCommand, "noofDays", DbType.Int32, noOfDays);
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            db.AddOutParameter(dbCommand, "rowCount", DbType.Int32, 4);

            ForumThreadCollection threads = new ForumThreadCollection();
            {
                using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        ForumThread thread = new ForumThread();
                        this.PopulateEntityFromReader(reader, thread);
                        threads.Add(thread);
                    }
                }

                // get number of rows from reader
                threads.TotalCount = (int?)db.GetParameterValue(dbCommand, "rowCount");
            }

            return threads;
        }

        /// <summary>
        /// Get ForumThread Based on forumthreadIds
        /// </summary>
        /// <returns>list of Forumthreads </returns>
        public ForumThreadCollection GetForumThreads(string forumThreadIds)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminForum_GetForumThreadsByIds");
            // The ids go as one delimited string, split by the procedure; ids with no thread are
            // simply absent from the result.
            db.AddInParameter(dbCommand, "ids", DbType.String, forumThreadIds);

            ForumThreadCollection forumThreads = new ForumThreadCollection();
            {
                using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        ForumThread forumThread = new ForumThread();
                        this.PopulateEntityFromReader(reader, forumThread);
                        forumThreads.Add(forumThread);
                    }
                }
            }

            return forumThreads;
        }
        /// <summary>
        /// Gets ForumThreads based upon search text pagesize and siteId
        /// </summary>
        /// <param name="siteId">siteId</param>
        /// <param name="pageSize">pageSize</param>
        /// <param name="searchText">searchText</param>
        /// <returns>list of ForumThread</returns>
        public ForumThreadCollection GetForumThreadsBySearchTextSiteIdPageSize(int siteId, int pageSize, string searchText)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminForum_GetForumThreadBySearchTextPageSizeSiteId");
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            // pageSize caps how many matching threads come back; there is no start index, so only
            // the first page can be fetched.
            db.AddInParameter(dbCommand, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(dbCommand, "searchText", DbType.String, searchText);

            ForumThreadCollection forumThreads = new ForumThreadCollection();
            {
                using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        ForumThread forumThread = new ForumThread();
                        this.PopulateEntityFromReader(reader, forumThread);
                        forumThreads.Add(forumThread);
                    }
                }
            }

            return forumThreads;
        }
    }
}
