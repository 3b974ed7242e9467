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
	/// This class is used to access the DB information for the ForumTopic object.
	/// </summary>
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class ForumTopicDao : BaseDao<ForumTopic>, IForumTopicDao
	{
		#region BaseDao
		/// <summary>
		/// <see cref="BaseDao&lt;TEntity&gt;.PopulateEntityFromReader(NullableDataReader Reader, TEntity Entity)"/>
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, ForumTopic entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			// Columns are read by name, so the procedure's result set must include each of these
			// columns under exactly this name.
			entity.SiteId = reader.GetInt32("site_id");
			entity.Title = reader.GetString("title");
			entity.Description = reader.GetString("description");
			entity.SortOrder = reader.GetInt32("sort_order");
		}
		/// <summary>
		/// <see cref="BaseDao&lt;TEntity&gt;.PopulateParametersFromEntity(Database DataBaseObject, DbCommand Command, TEntity Entity)"/>
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ForumTopic entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			// These parameters are shared by the add and update procedures, so both must accept
			// the same names.
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "title", DbType.String, entity.Title);
			db.AddInParameter(command, "description", DbType.String, entity.Description);
			db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
		}

		/// <summary>
		/// The insert, update and delete procedures have the admin prefix, while the select
		/// procedure has the public prefix.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get
			{
				return "adminForum_AddForumTopic";
			}
		}

		protected override string SelectStoredProcedureName
		{
			get
			{
				return "publicForum_GetForumTopicDetail"; 
			}
		}

		protected override string UpdateStoredProcedureName
		{
			get
			{
				return "adminForum_UpdateForumTopic";
			}
		}

		protected override string DeleteStoredProcedureName
		{
			get
			{
				return "adminForum_DeleteForumTopic";
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// This method gets the collection of forum topics.
		/// </summary>
		/// <param name="siteId">
		/// The forum topics belonging to this siteId will be got.
		/// </param>
		/// <returns>
		/// The collection of forum topics.
		/// </returns>
		public ForumTopicCollection GetForumTopics(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("adminForum_GetForumTopicBySiteIdList");

			db.AddInParameter(command, "siteId", DbType.Int32, siteId);

			ForumTopicCollection ForumTopicCollection = new ForumTopicCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					ForumTopic entity = new ForumTopic();
					PopulateEntityFromReader(reader, entity);
					ForumTopicCollection.Add(entity);
				}
			}
			return ForumTopicCollection;
		}

		/// <summary>
		/// This method gets the collection of forum topics with paging.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="startIndex">The starting row index.</param>
		/// <param name="endIndex">The ending row index.</param>
		/// <returns>The collection of forum topics.</returns>
		public ForumTopicCollection GetForumTopicsWithPaging(int siteId, int startIndex, int endIndex)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand(
				"adminForum_GetForumTopicBySiteIdWithPagingList"
			);

			db.AddInParameter(command, "siteId", DbType.Int32, siteId);
			db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
			db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
			db.AddOutParameter(command, "rowCount", DbType.Int32, 4);

			ForumTopicCollection forumTopicCollection = new ForumTopicCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					ForumTopic entity = new ForumTopic();
					PopulateEntityFromReader(reader, entity);
					forumTopicCollection.Add(entity);
				}
			}

			// Read after the reader has been disposed, so that the output parameter is filled. A
			// NULL count makes the cast throw.
			forumTopicCollection.TotalCount = (int)db.GetParameterValue(command, "rowCount");			
			return forumTopicCollection;

		}

		/// <summary>
		/// This method gets the collection of enabled forum topics.
		/// </summary>
		/// <param name="siteId">The id of the site for retrieving topics.</param>
		/// <returns>The collection of enabled forum topics.</returns>
		public ForumTopicCollection GetEnableForumTopics(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			// This is the public procedure, unlike GetForumTopics, which calls the admin procedure
			// for the same site. The split between enabled and all topics therefore depends on
			// those two procedures.
			DbCommand command = db.GetStoredProcCommand("publicForum_GetForumTopicBySiteIdList");

			db.AddInParameter(command, "siteId", DbType.Int32, siteId);

			ForumTopicCollection ForumTopicCollection = new ForumTopicCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					ForumTopic entity = new ForumTopic();
					PopulateEntityFromReader(reader, entity);
					ForumTopicCollection.Add(entity);
				}
			}
			return ForumTopicCollection;
		}

		/// <summary>
		/// This method gets the collection of enabled forum topics with paging.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="startIndex">The starting row index.</param>
		/// <param name="endIndex">The ending row index.</param>
		/// <returns>The collection of forum topics.</returns>
		public ForumTopicCollection GetEnableForumTopicsWithPaging(int siteId, int startIndex, int endIndex)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand(
				"publicForum_GetForumTopicBySiteIdWithPagingList"
			);

			db.AddInParameter(command, "siteId", DbType.Int32, siteId);
			db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
			db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
			db.AddOutParameter(command, "rowCount", DbType.Int32, 4);

			ForumTopicCollection forumTopicCollection = new ForumTopicCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					ForumTopic entity = new ForumTopic();
					PopulateEntityFromReader(reader, entity);
					forumTopicCollection.Add(entity);
				}
			}

			// Same as the admin paging query: the total is read after the reader is closed, and
			// the cast fails on NULL.
			forumTopicCollection.TotalCount = (int)db.GetParameterValue(command, "rowCount");			
			return forumTopicCollection;
		}

		/// <summary>
		/// This method deletes the forum topics for a specific site.
		/// </summary>
		/// <param name="siteId">The id of the site to delete forum topics.</param>
		public void DeleteForumTopics(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("adminForum_DeleteForumTopicBySiteIdList");
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);

			db.ExecuteNonQuery(command);
		}

        /// <summary>
        /// Gets the ForumTopicCollection.
        /// </summary>
        /// <param name="forumTopicIds"> The forumTopicIds.</param>
        /// <returns>The ForumTopicCollection.</returns>
        public ForumTopicCollection GetForumTopics(string forumTopicIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminForum_GetForumTopicsByIds");

            // The ids go to the procedure as one string. The procedure splits it, so the separator
            // format must match what the procedure expects.
            db.AddInParameter(command, "ids", DbType.String, forumTopicIds);

            ForumTopicCollection forumTopicCollection = new ForumTopicCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ForumTopic entity = new ForumTopic();
                    PopulateEntityFromReader(reader, entity);
                    forumTopicCollection.Add(entity);
                }
            }
            return forumTopicCollection;
        }

        /// <summary>
        /// This method gets the forum topic according to the given search text.
        /// </summary>
        /// <param name="siteId">The id of the site for retrieving topics.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="searchText">The search text.</param>
        /// <returns>The collection of forum topic.</returns>
        public ForumTopicCollection GetForumTopicsBySearchTextSiteIdPageSize(int siteId, int pageSize, string searchText)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminForum_GetForumTopicBySearchTextPageSizeSiteId");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // Only pageSize is passed, with no start index, so this returns at most one page of
            // matching topics.
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "searchText", DbType.String, searchText);

            ForumTopicCollection ForumTopicCollection = new ForumTopicCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ForumTopic entity = new ForumTopic();
                    PopulateEntityFromReader(reader, entity);
                    ForumTopicCollection.Add(entity);
                }
            }
            return ForumTopicCollection;
        }
		#endregion
	}
}
