/*
 * Tracks search-content status rows, each identified by a site id, a ContentType and a content id,
 * through stored procedures. The overrides let BaseDao<SearchContentStatus> perform its inherited
 * single-row operations. The public methods look up or delete one row by the site, type and id
 * triple, and clear rows for a site or with a procedure that takes no arguments. They also drive
 * batch work: batch deletes and updates report a count through an output parameter, and the
 * deleted-or-disabled list methods return one batch of rows together with a TotalCount read from
 * the totalCount output parameter. Each call creates its own database and command, and the class
 * keeps no state.
 */
using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class SearchContentStatusDao : BaseDao<SearchContentStatus>, ISearchContentStatusDao
	{
		#region Overrides of BaseDao<SearchContentStatus>
		protected override string DeleteStoredProcedureName => "adminSearch_DeleteSearchContentStatus";

		protected override string InsertStoredProcedureName => "adminSearch_AddSearchContentStatus";

		protected override string UpdateStoredProcedureName => "adminSearch_UpdateSearchContentStatus";

		protected override string SelectStoredProcedureName => "publicSearch_GetSearchContentStatusDetail";

		/// <summary>
		/// content_type_id is cast without checking, so an integer that matches no ContentType
		/// member is kept unchanged.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, SearchContentStatus entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.SiteId = reader.GetInt32("site_id");
			entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
			entity.ContentId = reader.GetInt32("content_id");
		}

		/// <summary>
		/// The base parameters are bound first, then the three key values are added.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, SearchContentStatus entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			db.AddInParameter(command, "siteId", System.Data.DbType.String, entity.SiteId);
			db.AddInParameter(command, "contentTypeId", System.Data.DbType.Int32, entity.ContentType);
			db.AddInParameter(command, "contentId", System.Data.DbType.String, entity.ContentId);
		}
		#endregion

		#region public methods
		/// <summary>
		/// At most one row is read: if the procedure returns several, only the first is mapped. If
		/// it returns none, the method returns null, so callers must check before using the result.
		/// </summary>
		public SearchContentStatus GetSearchContentStatus(int siteId, ContentType contentType, int contentId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminSearch_GetSearchContentStatusBySiteIdContentTypeContentId");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);
			// The enum is sent as its underlying integer, the same value PopulateEntityFromReader
			// casts back from content_type_id.
			db.AddInParameter(dbCommand, "contentTypeId", System.Data.DbType.Int32, (int)contentType);
			db.AddInParameter(dbCommand, "contentId", System.Data.DbType.Int32, contentId);
			SearchContentStatus entity = null;

			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					entity = new SearchContentStatus();

					PopulateEntityFromReader(reader, entity);
				}
			}

			return entity;

		}

		/// <summary>
		/// Uses the same three-part key as GetSearchContentStatus and returns nothing, so a key
		/// with no matching row goes unnoticed.
		/// </summary>
		public void DeleteSearchContentStatus(int siteId, ContentType contentType, int contentId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminSearch_DeleteSearchContentStatusBySiteIdContentTypeContentId");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);
			db.AddInParameter(dbCommand, "contentTypeId", System.Data.DbType.Int32, (int)contentType);
			db.AddInParameter(dbCommand, "contentId", System.Data.DbType.Int32, contentId);

			db.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Only siteId is passed, so the procedure decides the scope for that site.
		/// </summary>
		public void DeleteSearchContentStatuses(int siteId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminSearch_DeleteSearchContentStatusBySiteId");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);

			db.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Takes no parameters at all, so it is not limited to one site the way
		/// DeleteSearchContentStatuses is.
		/// </summary>
		public void TruncateSearchContentStatus()
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminSearch_TruncateSearchContentStatus");

			db.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Returns the remainingCount output value that the procedure sets. The 0 passed to
		/// AddOutParameter is the parameter size, not a starting result.
		/// </summary>
		public int DeleteSearchContentStatusesBatchWise(int siteId, int batchSize, ContentType contentType)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminSearch_DeleteSearchContentStatusesBatchWise");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.String, siteId);
			db.AddInParameter(dbCommand, "batchSize", System.Data.DbType.String, batchSize);
			db.AddInParameter(dbCommand, "contentTypeId", System.Data.DbType.Int32, (int)contentType);
			db.AddOutParameter(dbCommand, "remainingCount", System.Data.DbType.Int32, 0);

			db.ExecuteNonQuery(dbCommand);

			// This read must come after ExecuteNonQuery, because output values exist only once the
			// procedure has run. If remainingCount comes back null, the unboxing cast throws
			// InvalidCastException.
			var count = (int)db.GetParameterValue(dbCommand, "remainingCount");

			return count;
		}

		/// <summary>
		/// Returns one batch of rows, with batchSize passed to the procedure. The collection's
		/// TotalCount comes from the totalCount output parameter and not from the number of rows
		/// read.
		/// </summary>
		public SearchContentStatusCollection GetDeletedOrDisabledArticleSearchContents(int siteId, int batchSize)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminSearch_GetDeletedOrDisabledArticleSearchContentsList");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);
			db.AddInParameter(dbCommand, "batchSize", System.Data.DbType.Int32, batchSize);
			db.AddOutParameter(dbCommand, "totalCount", System.Data.DbType.Int32, 0);

			var collection = new SearchContentStatusCollection();

			using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					var entity = new SearchContentStatus();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			// This is read after the using block closes the reader, because with providers such as
			// SqlClient, output parameters of a reader-based call are filled in only once the
			// reader is closed.
			collection.TotalCount = (int)db.GetParameterValue(dbCommand, "totalCount");

			return collection;
		}

        /// <summary>
        /// Follows the same path as the article variant: map one batch of rows, then read
        /// totalCount after the reader is disposed.
        /// </summary>
        public SearchContentStatusCollection GetDeletedOrDisabledVendorSearchContents(int siteId, int batchSize)
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminSearch_GetDeletedOrDisabledVendorSearchContentsList");

            db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(dbCommand, "batchSize", System.Data.DbType.Int32, batchSize);
            db.AddOutParameter(dbCommand, "totalCount", System.Data.DbType.Int32, 0);

            var collection = new SearchContentStatusCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var entity = new SearchContentStatus();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            collection.TotalCount = (int)db.GetParameterValue(dbCommand, "totalCount");

            return collection;
        }

        /// <summary>
        /// The only list method with a date input: lastSuccessfulRunDate is sent as a DateTime next
        /// to siteId and batchSize, and the filtering it implies happens in the procedure.
        /// </summary>
        public SearchContentStatusCollection GetDeletedOrDisabledProductSearchContents(int siteId, int batchSize, DateTime lastSuccessfulRunDate)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminSearch_GetDeletedOrDisabledProductSearchContentsList");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);
			db.AddInParameter(dbCommand, "batchSize", System.Data.DbType.Int32, batchSize);
			db.AddOutParameter(dbCommand, "totalCount", System.Data.DbType.Int32, 0);
			db.AddInParameter(dbCommand, "lastSuccessfulRunDate", System.Data.DbType.DateTime, lastSuccessfulRunDate);

			var collection = new SearchContentStatusCollection();

			using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					var entity = new SearchContentStatus();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			collection.TotalCount = (int)db.GetParameterValue(dbCommand, "totalCount");

			return collection;
		}

		/// <summary>
		/// Forum-thread variant of the same batch read. TotalCount is again set only after the
		/// reader is closed.
		/// </summary>
		public SearchContentStatusCollection GetDeletedOrDisabledForumThreadSearchContents(int siteId, int batchSize)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminSearch_GetDeletedOrDisabledForumThreadSearchContentsList");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);
			db.AddInParameter(dbCommand, "batchSize", System.Data.DbType.Int32, batchSize);
			db.AddOutParameter(dbCommand, "totalCount", System.Data.DbType.Int32, 0);

			var collection = new SearchContentStatusCollection();

			using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					var entity = new SearchContentStatus();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			collection.TotalCount = (int)db.GetParameterValue(dbCommand, "totalCount");

			return collection;
		}

		/// <summary>
		/// Runs the update and returns the totalCount output. As with the other output parameters,
		/// the 0 is a size argument, and a null result would make the cast throw.
		/// </summary>
		public int UpdateSearchContentStatusUnIndexedDisabledProducts(int siteId, int batchSize)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminSearch_UpdateSearchContentStatusUnIndexedDisabledProducts");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.String, siteId);
			db.AddInParameter(dbCommand, "batchSize", System.Data.DbType.String, batchSize);
			db.AddOutParameter(dbCommand, "totalCount", System.Data.DbType.Int32, 0);

			db.ExecuteNonQuery(dbCommand);

			var count = (int)db.GetParameterValue(dbCommand, "totalCount");

			return count;
		}

		/// <summary>
		/// Article counterpart of the product update: it binds the same inputs and returns the
		/// totalCount output once the procedure has executed.
		/// </summary>
		public int UpdateSearchContentStatusUnIndexedDisabledArticles(int siteId, int batchSize)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminSearch_UpdateSearchContentStatusUnIndexedDisabledArticles");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);
			db.AddInParameter(dbCommand, "batchSize", System.Data.DbType.Int32, batchSize);
			db.AddOutParameter(dbCommand, "totalCount", System.Data.DbType.Int32, 0);

			db.ExecuteNonQuery(dbCommand);

			var count = (int)db.GetParameterValue(dbCommand, "totalCount");

			return count;
		}
		#endregion
	}
}
