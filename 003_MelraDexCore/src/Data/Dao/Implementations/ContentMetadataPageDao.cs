/*
 * Stores and loads ContentMetadataPage rows, each pairing a page with a content metadata id and a
 * displayed flag, through stored procedures. BaseDao<ContentMetadataPage> takes its procedure
 * names and its row and parameter mapping from the overrides here for single-entity work. The
 * interface methods build their own commands for lookups by content or by page and for deletes
 * scoped by site. Reads wrap each result in a NullableDataReader and map rows through
 * PopulateEntityFromReader, so list and single lookups fill entities the same way. Every method
 * opens its own Database from DatabaseFactory, and the class keeps no state between calls.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Caching;
using MelraDex.Core.Interception;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Marks the DAO for interception by CachingInterceptor.
	/// </summary>
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class ContentMetadataPageDao : BaseDao<ContentMetadataPage>, IContentMetadataPageDao
	{
		#region Base overrides

		protected override string InsertStoredProcedureName
		{
			get { return "adminPage_AddContentMetadataPage"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminPage_GetContentMetadataPage"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminPage_UpdateContentMetadataPage"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminPage_DeleteContentMetadataPage"; }
		}

		/// <param name="db">Database object</param>
		/// <param name="command">DbCommand object.  Can be applied to SQL override.</param>
		/// <param name="entity">Entity object.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentMetadataPage entity)
		{
			//Base class called first
			base.PopulateParametersFromEntity(db, command, entity);
			// The camelCase parameter pageId returns as the page_id column in
			// PopulateEntityFromReader; the procedures, not this code, connect the two names.
			db.AddInParameter(command, "pageId", DbType.Int32, entity.PageId);
			db.AddInParameter(command, "contentMetadataId", DbType.Int32, entity.ContentMetadataId);
			db.AddInParameter(command, "displayed", DbType.Boolean, entity.Displayed);
		}

		/// <param name="reader">NullableDataReader object.</param>
		/// <param name="entity">ContentMetadataPage object.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, ContentMetadataPage entity)
		{
			//Base class called first
			base.PopulateEntityFromReader(reader, entity);
			// Columns are read by name, so every read method in this class depends on
			// content_metadata_id, displayed and page_id being present in the procedure's result.
			entity.ContentMetadataId = reader.GetInt32("content_metadata_id");
			entity.Displayed = reader.GetBoolean("displayed");
			entity.PageId = reader.GetInt32("page_id");
		}
		#endregion

		#region IContentMetadataPageDao Members

		/// <summary>
		/// Returns all page links for one content item, identified by its content id and content
		/// type id. No match gives an empty collection.
		/// </summary>
		public ContentMetadataPageCollection GetPageToContentMetadataByContentIdContentTypeId(int contentId, int contentTypeId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminPage_GetContentMetadataPageByContentTypeAndContentId");
			database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);
			database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, contentTypeId);

			ContentMetadataPageCollection pageToContentMetadataCollection = new ContentMetadataPageCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					ContentMetadataPage pageToContentMetadata = new ContentMetadataPage();
					PopulateEntityFromReader(reader, pageToContentMetadata);
					pageToContentMetadataCollection.Add(pageToContentMetadata);
				}
			}

			return pageToContentMetadataCollection;
		}

		/// <summary>
		/// Returns an entity for the first row only, ignoring any further rows, or null when the
		/// procedure returns none, so callers must handle null.
		/// </summary>
		public ContentMetadataPage GetPageToContentMetadataByPageIdContentTypeIdContentId(int pageId, int contentTypeId, int contentId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("publicPage_GetContentMetadataPageDisplayValue");
			database.AddInParameter(dbCommand, "pageId", DbType.Int32, pageId);
			database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, contentTypeId);
			database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);

			// Starts as null so an empty result falls through to the return unchanged.
			ContentMetadataPage pageToContentMetadata = null;
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					pageToContentMetadata = new ContentMetadataPage();
					PopulateEntityFromReader(reader, pageToContentMetadata);
				}
			}

			return pageToContentMetadata;
		}

		/// <summary>
		/// Narrows the delete by site, page and metadata id. The ids are passed as given, with no
		/// validation, and the affected-row count is discarded.
		/// </summary>
		public void DeleteContentMetadataPageListBySiteIdPageIdContentMetadataId(int siteId, int pageId, int contentMetadataId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminPage_DeleteContentMetadataPageBySiteIdPageIdContentMetadataId");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "pageId", DbType.Int32, pageId);
			database.AddInParameter(dbCommand, "contentMetadataId", DbType.Int32, contentMetadataId);

			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Site-wide delete through its own procedure; unlike the method above it takes only the
		/// site id.
		/// </summary>
		public void DeleteContentMetadataPageListBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminPage_DeleteContentMetadataPageBySiteId");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Lists the links for one page with an adminPlatform procedure, not the adminPage ones
		/// used by the rest of this class.
		/// </summary>
		public ContentMetadataPageCollection GetPageToContentMetadataByPageId(int pageId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetContentMetadataByPageId");
			database.AddInParameter(dbCommand, "pageId", DbType.Int32, pageId);

			ContentMetadataPageCollection pageToContentMetadataCollection = new ContentMetadataPageCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					ContentMetadataPage pageToContentMetadata = new ContentMetadataPage();
					PopulateEntityFromReader(reader, pageToContentMetadata);
					pageToContentMetadataCollection.Add(pageToContentMetadata);
				}
			}

			return pageToContentMetadataCollection;
		}
		#endregion
	}
}
