/*
 * Reads and writes ContentLeadActionLocation rows through stored procedures on top of
 * BaseDao<ContentLeadActionLocation>. The four overridden name properties and the two Populate
 * overrides are what the base class is given. The two custom queries build their own commands and
 * reuse PopulateEntityFromReader to turn each result row into a new entity. The class is marked
 * for interception with CachingInterceptor. Both custom queries ask DatabaseFactory for the
 * configured default database, so no connection or command is kept between calls.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System;
    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Interception;

    using Microsoft.Practices.EnterpriseLibrary.Data;

    using System.Data;
    using System.Data.Common;

    [Interceptor(typeof(CachingInterceptor))]
	public sealed class ContentLeadActionLocationDao : BaseDao<ContentLeadActionLocation>, IContentLeadActionLocationDao
	{
		/// <summary>
		/// Procedure names handed to the base class for insert, select, update and delete; changing
		/// one here redirects only that operation.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { return "adminPlatform_AddContentLeadActionLocation"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminPlatform_GetContentLeadActionLocationDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdateContentLeadActionLocation"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminPlatform_DeleteContentLeadActionLocation"; }
		}
        
		/// <summary>
		/// Base columns are read first, then this entity's own seven. Every procedure whose rows
		/// come through here, including both custom queries below, must return all of them.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, ContentLeadActionLocation entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			// The int is cast to ContentType with no range check, so a stored 7 with no matching
			// member still loads as (ContentType)7 instead of failing.
			entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
			entity.ContentId = reader.GetInt32("content_id");
			entity.ActionId = reader.GetInt32("action_id");
			entity.Flag1 = reader.GetInt64("flag1");
			entity.Flag2 = reader.GetInt64("flag2");
			entity.Flag3 = reader.GetInt64("flag3");
			entity.Flag4 = reader.GetInt64("flag4");
		}

		/// <summary>
		/// Writes back the same seven values PopulateEntityFromReader reads, with ContentType cast
		/// to int, so a row saved and reloaded keeps the same enum value.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentLeadActionLocation entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "@contentTypeId", DbType.Int32, (int)entity.ContentType);
			db.AddInParameter(command, "@contentId", DbType.Int32, entity.ContentId);
			db.AddInParameter(command, "@actionId", DbType.Int32, entity.ActionId);
			db.AddInParameter(command, "@flag1", DbType.Int64, entity.Flag1);
			db.AddInParameter(command, "@flag2", DbType.Int64, entity.Flag2);
			db.AddInParameter(command, "@flag3", DbType.Int64, entity.Flag3);
			db.AddInParameter(command, "@flag4", DbType.Int64, entity.Flag4);
		}

        /// <summary>
        /// Uses a dedicated procedure filtered by content type and id rather than the base select.
        /// </summary>
        public ContentLeadActionLocationCollection GetLeadActionLocationCollectionByContentTypeContentId(ContentType contentType, int contentId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetContentLeadActionLocationByContentTypeContentId");

            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);

            var collection = new ContentLeadActionLocationCollection();

            // Each row gets a fresh entity, so collection items share no state. No rows gives an
            // empty collection rather than null, and the using block disposes the reader wrapper
            // even if populating a row throws.
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentLeadActionLocation = new ContentLeadActionLocation();
                    PopulateEntityFromReader(reader, contentLeadActionLocation);
                    collection.Add(contentLeadActionLocation);
                }
            }

            return collection;
        }

        /// <summary>
        /// productIds goes to the procedure as one string; its format is set by the procedure, and
        /// nothing here parses or checks it.
        /// </summary>
        public ContentLeadActionLocationCollection GetLeadActionLocationCollectionByProductIdList(string productIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetContentLeadActionLocationByProductIdList");

            database.AddInParameter(command, "productIds", DbType.String, productIds);

            var collection = new ContentLeadActionLocationCollection();

            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentLeadActionLocation = new ContentLeadActionLocation();
                    PopulateEntityFromReader(reader, contentLeadActionLocation);
                    collection.Add(contentLeadActionLocation);
                }
            }

            return collection;
        }
    }
}
