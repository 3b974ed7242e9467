using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations {
	/// <summary>
	/// Action Url Data Access Object Class
	/// </summary>
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class ActionUrlDao : BaseDao<ActionUrl>, IActionUrlDao {
		/// <summary>
		/// Gets the stored procedure name for deleting entity. Should be overriden to invoke base stored procedures.
		/// </summary>
		/// <value>The name of the delete stored procedure.</value>
		protected override string DeleteStoredProcedureName {
			get { return "adminActionUrl_DeleteActionUrl"; }
		}

		/// <summary>
		/// Gets the stored procedure name for inserting entity. Should be overriden to invoke base stored procedures.
		/// </summary>
		/// <value>The name of the insert stored procedure.</value>
		protected override string InsertStoredProcedureName {
			get { return "adminActionUrl_AddActionUrl"; }
		}

		/// <summary>
		/// Gets the stored procedure name for updating entity. Should be overriden to invoke base stored procedures.
		/// </summary>
		/// <value>The name of the update stored procedure.</value>
		protected override string UpdateStoredProcedureName {
			get { return "adminActionUrl_UpdateActionUrl"; }
		}

		/// <summary>
		/// Gets the stored procedure name for selecting entity. Should be overriden to invoke base stored procedures.
		/// If the method involves more than one store procedures, then different DAO should ne used.
		/// </summary>
		/// <value>The name of the select stored procedure.</value>
		protected override string SelectStoredProcedureName {
			get { return "publicActionUrl_GetActionDetailUrl"; }
		}

		/// <summary>
		/// Populates the entity data from data reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="entity">The entity.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, ActionUrl entity) {
			// Base fields are read first; the columns here must all be present in every result set
			// this DAO maps, since every reader below uses this method.
			base.PopulateEntityFromReader(reader, entity);
			entity.ActionId = reader.GetInt32("action_id");
			entity.Url = reader.GetString("action_url");
			entity.ContentTypeId = reader.GetInt32("content_type_id");
			entity.ContentId = reader.GetInt32("content_id");
			entity.NewWindow = reader.GetBoolean("new_window");

			// The four 64-bit flags are read and written as a set; together they give 256 bits,
			// matched against the visitor's four country flags by the location queries.
			entity.Flag1 = reader.GetInt64("flag1");
			entity.Flag2 = reader.GetInt64("flag2");
			entity.Flag3 = reader.GetInt64("flag3");
			entity.Flag4 = reader.GetInt64("flag4");
		}

		/// <summary>
		/// Populates the parameters from entity.
		/// </summary>
		/// <param name="db">The db interface.</param>
		/// <param name="command">The db command.</param>
		/// <param name="entity">The entity.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ActionUrl entity) {
			// Base parameters go first, then these; the parameter names must match the stored
			// procedure arguments exactly, because binding is by name.
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "actionId", DbType.Int32, entity.ActionId);
			db.AddInParameter(command, "actionUrl", DbType.String, entity.Url);
			db.AddInParameter(command, "contentTypeId", DbType.Int32, entity.ContentTypeId);
			db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
			db.AddInParameter(command, "newWindow", DbType.Boolean, entity.NewWindow);

			db.AddInParameter(command, "flag1", DbType.Int64, entity.Flag1);
			db.AddInParameter(command, "flag2", DbType.Int64, entity.Flag2);
			db.AddInParameter(command, "flag3", DbType.Int64, entity.Flag3);
			db.AddInParameter(command, "flag4", DbType.Int64, entity.Flag4);
		}

        /// <summary>
        /// Removes every action link belonging to the site in one call, with no entity loaded and
        /// no per-row delete.
        /// </summary>
        public void DeleteActionUrlsBySiteId(int siteId) {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminActionUrl_DeleteActionUrlBySiteId");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Obtains applicable action url
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="actionId">The action id.</param>
        public ActionUrl GetActionUrl(ContentType contentType, int contentId, int actionId) {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adiminActionUrl_GetActionUrlByContentTypeIdActionId");
            db.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            db.AddInParameter(command, "contentId", DbType.Int32, contentId);
            db.AddInParameter(command, "actionId", DbType.Int32, actionId);
            ActionUrl actionUrl = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command))) {
                // Every row overwrites the previous one, so when several rows match, the last row
                // read is returned; no rows gives null.
                while (reader.Read()) {
                    actionUrl = new ActionUrl();
                    PopulateEntityFromReader(reader, actionUrl);
                }
            }
            return actionUrl;
        }

        /// <summary>
        /// Gets the action urls.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="actionId">The action id.</param>
        public ActionUrlCollection GetActionUrls(ContentType contentType, int contentId, int actionId) {
            Database db = DatabaseFactory.CreateDatabase();
            // Uses the same stored procedure as the single-row overload but keeps every matching
            // row.
            DbCommand command = db.GetStoredProcCommand("adiminActionUrl_GetActionUrlByContentTypeIdActionId");
            db.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            db.AddInParameter(command, "contentId", DbType.Int32, contentId);
            db.AddInParameter(command, "actionId", DbType.Int32, actionId);
            ActionUrlCollection actionUrlCollection = new ActionUrlCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command))) {
                while (reader.Read()) {
                    ActionUrl actionUrl = new ActionUrl();
                    actionUrl = new ActionUrl();
                    PopulateEntityFromReader(reader, actionUrl);
                    actionUrlCollection.Add(actionUrl);
                }
            }
            return actionUrlCollection;
        }

        /// <summary>
        /// Gets action Url Collection
        /// </summary>
        /// <param name="contentType">Content type</param>
        /// <param name="contentId">Content Id</param>
        public ActionUrlCollection GetActionUrls(ContentType contentType, int contentId) {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adiminActionUrl_GetActionUrlByContentTypeIdList");
            db.AddInParameter(command, "contentType", DbType.Int32, (int) contentType);
            db.AddInParameter(command, "contentId", DbType.Int32, contentId);
            ActionUrlCollection actionUrlCollection = new ActionUrlCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command))) {
                while (reader.Read()) {
                    ActionUrl actionUrl = new ActionUrl();
                    PopulateEntityFromReader(reader, actionUrl);
                    actionUrlCollection.Add(actionUrl);
                }
            }

            return actionUrlCollection;
        }

        public ActionUrl GetActionUrl(ContentType contentType, int contentId, int actionId, GeoLocation location) {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicAction_GetActionUrlByContentTypeContentIdActionIdLocationDetail");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "actionId", DbType.Int32, actionId);
            // The location must not be null; its four country flags are passed unchanged and
            // matched in the database against the stored flag columns.
            database.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            database.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            database.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            database.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);
            ActionUrl actionUrl = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command))) {
                // Only the first row is used; any further rows are ignored, and no match returns
                // null.
                if (reader.Read()) {
                    actionUrl = new ActionUrl();
                    PopulateEntityFromReader(reader, actionUrl);
                }
            }

            return actionUrl;
        }

        /// <summary>
        /// Returns only the links the stored procedure treats as enabled for the given content ids
        /// and visitor location; the result is never null.
        /// </summary>
        public ActionUrlCollection GetEnabledActionUrl(ContentType contentType, string contentIds, GeoLocation location) {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicAction_GetActionUrlByContentTypeContentIdsEnabledLocationList");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            // The ids are passed as one string, and the stored procedure parses it; an empty
            // string or an id with no rows just gives an empty collection.
            database.AddInParameter(command, "contentIds", DbType.String, contentIds);
            database.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            database.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            database.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            database.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);
            ActionUrlCollection actionUrlCollection = new ActionUrlCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command))) {
                while (reader.Read()) {
                    ActionUrl actionUrl = new ActionUrl();
                    PopulateEntityFromReader(reader, actionUrl);
                    actionUrlCollection.Add(actionUrl);
                }
            }
            return actionUrlCollection;
        }

        /// <summary>
        /// Stored procedure "adminActionUrl_RestoreActionUrl"
        /// </summary>
        /// <param name="actionUrl">Action Url</param>
        public void RestoreActionUrl(ActionUrl actionUrl) {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminActionUrl_RestoreActionUrl");
            // The entity parameters plus its existing id and creation time are sent, so the row is
            // written back with its original identity and timestamp rather than as a new insert.
            PopulateParametersFromEntity(db, cmd, actionUrl);
            db.AddInParameter(cmd, "actionUrlId", DbType.Int32, actionUrl.Id);
            db.AddInParameter(cmd, "created", DbType.DateTime, actionUrl.Created);
            db.ExecuteNonQuery(cmd);
        }
    }
}
