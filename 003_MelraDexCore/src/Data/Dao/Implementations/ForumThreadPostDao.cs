using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	using MelraDex.Core.Interception;
	using MelraDex.Core.Caching;

	/// <summary>
	/// This class is used to access the DB information for the ForumThreadPost object.
	/// </summary>
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class ForumThreadPostDao : BaseDao<ForumThreadPost>, IForumThreadPostDao
	{
		#region Public Methods


		/// <summary>
		/// Gets the collection of ForumThreadPost objects using forumThreadId.
		/// </summary>
		/// <param name="forumThreadId">
		/// The id of the forum thread containing the posts.
		/// </param>
		/// <returns>
		/// The collection of ForumThreadPost objects.
		/// </returns>
		public ForumThreadPostCollection GetForumPosts(int forumThreadId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("publicForums_GetForumPosts");

			// The parameter name must match the stored procedure's parameter, so renaming it here
			// without changing the procedure breaks the call.
			db.AddInParameter(command, "forumThreadId", DbType.Int32, forumThreadId);

			ForumThreadPostCollection FormThreadPostCollection = new ForumThreadPostCollection();
			// Posts come back in the order the procedure returns them, and an unknown thread id
			// gives an empty collection, not null.
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					ForumThreadPost entity = new ForumThreadPost();
					PopulateEntityFromReader(reader, entity);
					FormThreadPostCollection.Add(entity);
				}
			}
			return FormThreadPostCollection;
		}

		/// <summary>
		/// <see cref="BaseDao&lt;TEntity&gt;.PopulateEntityFromReader(NullableDataReader Reader, TEntity Entity)"/>
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, ForumThreadPost entity)
		{
			// The base class fills the shared columns first; the columns read below only add the
			// post-specific fields.
			base.PopulateEntityFromReader(reader, entity);
			entity.ForumThreadId = reader.GetInt32("forum_thread_id");
			// user_id may be null in the row, so a post with no linked user keeps a null UserId
			// instead of failing the read.
			entity.UserId = reader.GetNullableInt32("user_id");
            entity.Subject = reader.GetString("subject");
			entity.Post = reader.GetString("post");			
			entity.Status = reader.GetInt32("status");			
			entity.IsPublicUser = reader.GetBoolean("is_public_user");
			entity.AdminNote = reader.GetString("admin_note");
		}
		/// <summary>
		/// <see cref="BaseDao&lt;TEntity&gt;.PopulateParametersFromEntity(Database DataBaseObject, DbCommand Command, TEntity Entity)"/>
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ForumThreadPost entity)
		{
			// The parameter names below must match both the insert and the update procedures,
			// since the base class uses this method for both.
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "forumThreadId", DbType.Int32, entity.ForumThreadId);
			// UserId can be null, in which case the parameter goes to the procedure with no value.
			db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);
			db.AddInParameter(command, "subject", DbType.String, entity.Subject);
			db.AddInParameter(command, "post", DbType.String, entity.Post);
			db.AddInParameter(command, "status", DbType.Int32, entity.Status);
			db.AddInParameter(command, "adminNote", DbType.String, entity.AdminNote);
			db.AddInParameter(command, "isPublicUser", DbType.Boolean, entity.IsPublicUser);
		}

		#region Forum Thread Feature

		/// <summary>
		/// This method gets the collection of forum thread posts with paging.
		/// </summary>
		/// <param name="threadId">The thread id for which the posts should be retrieved.</param>
		/// <param name="startIndex">The start index.</param>
		/// <param name="endIndex">The end index.</param>
		/// <param name="sortInAscendingOrder">
		/// True, if records should be sorted in ascending order. Otherwise, false.
		/// </param>
		/// <returns>The collection of forum thread posts with paging.</returns>
		public ForumThreadPostCollection GetForumThreadPostsWithPaging
		(
			int threadId, int startIndex, int endIndex, bool sortInAscendingOrder
		)
		{
			Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicForum_GetForumThreadPostByThreadIdList");

			db.AddInParameter(command, "forumThreadId", DbType.Int32, threadId);
			db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
			db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
			db.AddInParameter(command, "sortByAscending", DbType.Boolean, sortInAscendingOrder);			
			// The size of 4 is the byte width of an Int32 output parameter.
			db.AddOutParameter(command, "rowCount", DbType.Int32, 4);

			ForumThreadPostCollection entityCollection = new ForumThreadPostCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					ForumThreadPost entity = new ForumThreadPost();
					PopulateEntityFromReader(reader, entity);
					entityCollection.Add(entity);
				}
			}
			// The output value is read only after the using block has closed the reader, because
			// the provider fills output parameters once the result set is consumed. Reading it
			// earlier gives no value.
			entityCollection.TotalCount = (int)db.GetParameterValue(command, "rowCount");
			return entityCollection;
		}

		#endregion
		#region Public User Profile

		/// <summary>
		/// This method gets the collection of threads posted by a specific public user.
		/// </summary>
		/// <param name="publicUserId">The id of the public user.</param>
		/// <param name="startRowIndex">The starting record index.</param>
		/// <param name="endRowIndex">The ending record index.</param>
		/// <returns>The collection of threads posted by a public user.</returns>
		public ForumThreadPostCollection GetThreadPosts(int publicUserId, int startRowIndex, int endRowIndex)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = 
				db.GetStoredProcCommand("publicForum_GetForumThreadPostByPublicUser");

			db.AddInParameter(command, "publicUserId", DbType.Int32, publicUserId);
			db.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
			db.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);
			db.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

			ForumThreadPostCollection entityCollection = new ForumThreadPostCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					ForumThreadPost entity = new ForumThreadPost();
					PopulateEntityFromReader(reader, entity);
					entityCollection.Add(entity);
				}
			}

			// As with the thread paging query, the total is read after the reader is closed, and
			// the cast throws if the procedure returns NULL.
			entityCollection.TotalCount = (int)db.GetParameterValue(command, "totalRowCount");
			return entityCollection;
		}

		#endregion
		#region Get most recent post

		/// <summary>
		/// This method gets the most recent post for a specific thread.
		/// </summary>
		/// <param name="threadId">The id of the thread.</param>
		/// <returns>The post instance containing the most recent post.</returns>
		public ForumThreadPost GetMostRecentPostForThread(int threadId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("publicForum_GetMostRecentPostByThreadId");
			db.AddInParameter(command, "forumThreadId", DbType.Int32, threadId);

			// Returns null when the thread has no posts; callers must check for it.
			ForumThreadPost forumThreadPost = null;
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				// Only the first row is used, so the procedure is expected to order its rows with
				// the newest first.
				if (reader.Read())
				{
					forumThreadPost = new ForumThreadPost();
					PopulateEntityFromReader(reader, forumThreadPost);
				}
			}

			return forumThreadPost;
		}

		/// <summary>
		/// This method gets the most recent post for a specific topic.
		/// </summary>
		/// <param name="topicId">The id of the topic.</param>
		/// <returns>The post instance containing the most recent post.</returns>
		public ForumThreadPost GetMostRecentPostForTopic(int topicId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("publicForum_GetMostRecentPostByTopicId");
			db.AddInParameter(command, "forumTopicId", DbType.Int32, topicId);

			// Returns null when the topic has no posts.
			ForumThreadPost forumThreadPost = null;
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				if (reader.Read())
				{
					forumThreadPost = new ForumThreadPost();
					PopulateEntityFromReader(reader, forumThreadPost);
				}
			}

			return forumThreadPost;
		}

		#endregion
		#region Get number of posts

		/// <summary>
		/// This method gets the number of posts for a specific thread.
		/// </summary>
		/// <param name="threadId">The id of the thread.</param>
		/// <returns>The number of posts for a specific thread.</returns>
		public int GetNoOfPosts(int threadId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("publicForum_GetNoOfPostsByThreadId");
			db.AddInParameter(command, "forumThreadId", DbType.Int32, threadId);

			// Stays 0 if the procedure returns no row, so a missing thread and an empty thread
			// look the same.
			int numOfPosts = 0;
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				if (reader.Read())
				{
					numOfPosts = reader.GetInt32("noOfPosts");
				}
			}

			return numOfPosts;
		}

		/// <summary>
		/// This method gets the number of posts for a specific user.
		/// </summary>
		/// <param name="userId">The id of the user.</param>
		/// <returns>The number of posts for a specific user.</returns>
		public int GetNoOfPostsByUser(int userId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("publicForum_GetNoOfPostsByUserId");
			db.AddInParameter(command, "userId", DbType.Int32, userId);

			// Stays 0 when no row comes back for the user.
			int numOfPosts = 0;
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				if (reader.Read())
				{
					numOfPosts = reader.GetInt32("noOfPosts");
				}
			}
			return numOfPosts;
		}

		#endregion
		#region Get Forum Thread Posts

		/// <summary>
		/// This method gets the collection of thread posts against the specified retrieval option.
		/// </summary>
		/// <param name="retrievalOption">The retrieval option.</param>
		/// <param name="topicId">The id of the topic whose threads are to be retrieved.</param>
		/// <param name="threadId">The id of the thread which is to be retrieved.</param>
		/// <param name="postId">The id of the post which is to be retrieved.</param>
		/// <param name="fromDate">The from date.</param>
		/// <param name="toDate">The to date.</param>
		/// <param name="startIndex">The start index.</param>
		/// <param name="endIndex">The end index.</param>
		/// <param name="siteId">The id of the site.</param>
		/// <returns>The collection of thread posts.</returns>
		public ForumThreadPostCollection GetThreadPosts(
			int retrievalOption,
			int? topicId,
			int? threadId,
			int? postId,
			DateTime? fromDate,
			DateTime? toDate,
			int startIndex,
			int endIndex,
			int siteId
		)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand(
				"adminForum_GetForumThreadPostByOptionPageList"
			);

			db.AddInParameter(command, "option", DbType.Int32, retrievalOption);

			// Filters that are not set are left off the command entirely, so the procedure falls
			// back to its own defaults for them. Those defaults must exist, or the call fails.
			if (topicId.HasValue)
			{
				db.AddInParameter(command, "topicId", DbType.Int32, topicId);
			}

			if (threadId.HasValue)
			{
				db.AddInParameter(command, "threadId", DbType.Int32, threadId);
			}

			if (postId.HasValue)
			{
				db.AddInParameter(command, "postId", DbType.Int32, postId);
			}

			if (fromDate.HasValue)
			{
				db.AddInParameter(command, "fromDate", DbType.DateTime, fromDate);
			}

			if (toDate.HasValue)
			{
				db.AddInParameter(command, "toDate", DbType.DateTime, toDate);
			}

			db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
			db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);
			db.AddOutParameter(command, "numberOfRows", DbType.Int32, 4);

			ForumThreadPostCollection forumThreadPostCollection = new ForumThreadPostCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					ForumThreadPost forumThreadPost = new ForumThreadPost();
					PopulateEntityFromReader(reader, forumThreadPost);
					forumThreadPostCollection.Add(forumThreadPost);
				}
			}

			// Unlike the other paging methods, this one checks for DBNull. When the procedure
			// returns no count, TotalCount keeps the collection's default value instead of
			// throwing.
			object objectValue = db.GetParameterValue(command, "numberOfRows");
			if (!DBNull.Value.Equals(objectValue))
			{
				forumThreadPostCollection.TotalCount = (int)objectValue;
			}
			return forumThreadPostCollection;
		}
		#endregion

		/// <summary>
		/// This method updates the post status for a specific thread.
		/// </summary>
		/// <param name="threadId">The id of the thread whose post status is to be updated.</param>
		/// <param name="enabled">True, if the thread is enabled. Otherwise, false.</param>
		public void UpdatePostStatus(int threadId, bool enabled)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("adminForum_UpdateForumThreadPostByThreadIdList");
			// The value applies to every post in the thread at once, not to a single post.
			db.AddInParameter(command, "threadId", DbType.Int32, threadId);
			db.AddInParameter(command, "enabled", DbType.Boolean, enabled);
			
			db.ExecuteNonQuery(command);
		}

        /// <summary>
        /// This method deletes the ForumThreadPost records by site.
        /// </summary>
        /// <param name="siteId">The id of the Site whose ForumThreadPosts are to be deleted.</param>
        public void DeleteForumThreadPosts(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminForum_DeleteForumThreadPostBySiteIdList");
            // This removes every post of the site in one call. Whether the procedure also removes
            // related threads or topics is decided by the procedure itself.
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }       
		#endregion

		#region BaseDao

		/// <summary>
		/// The base class uses these procedure names for its single-record insert, select, update
		/// and delete calls.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get
			{
				return "publicForum_AddForumThreadPost";
			}
		}

		protected override string SelectStoredProcedureName
		{
			get
			{
				return "publicForum_GetForumThreadPostDetail";
			}
		}

		protected override string UpdateStoredProcedureName
		{
			get
			{
				return "publicForum_UpdateForumThreadPost";
			}
		}

		protected override string DeleteStoredProcedureName
		{
			get
			{
				return "publicForum_DeleteForumThreadPost";
			}
		}
		#endregion

	}
}
