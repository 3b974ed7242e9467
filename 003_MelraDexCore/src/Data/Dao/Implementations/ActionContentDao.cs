/*
 * Reads and writes ActionContent rows through stored procedures, opening Enterprise Library's
 * default Database on every call. The four name overrides give the base class the procedures for
 * its delete, insert, update and detail select. The two Populate overrides map between
 * ActionContent fields and procedure columns or parameters. Each public query builds a fresh
 * command, binds typed input parameters and turns each row into an ActionContent through
 * PopulateEntityFromReader, so each procedure these methods call must return the columns it reads.
 * The class declares no fields, so no state carries from one of its calls to the next.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Implementations
{
    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Interception;

    /// <summary>
    /// The attribute names CachingInterceptor as the interceptor type for this class.
    /// </summary>
    [Interceptor(typeof (CachingInterceptor))]
    public class ActionContentDao : BaseDao<ActionContent>, IActionContentDao
    {
        /// <summary>
        /// Procedure names are plain strings resolved only when the database runs the command, so a
        /// misspelt name fails at execution, not at compile time.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminAction_DeleteActionContent";
            }
        }

        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminAction_AddActionContent";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminAction_UpdateActionContent";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicAction_GetActionContentDetail";
            }
        }

        /// <summary>
        /// Calls the base mapping first, then reads the action-content columns by name, so a result
        /// set without one of them fails here. The content_type_id int is cast straight to
        /// ContentType, and C# accepts any int in such a cast, so a value with no named member
        /// still comes through.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ActionContent entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ActionId = reader.GetInt32("action_id");
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.DefaultAction = reader.GetBoolean("default_action");
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        /// <summary>
        /// Adds one input parameter per field after the base parameters; these names must match the
        /// parameters declared by the procedure the command targets. ContentType is passed as the
        /// enum value itself, tagged DbType.Int32.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ActionContent entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "actionId", DbType.String, entity.ActionId);
            db.AddInParameter(command, "contentTypeId", DbType.Int32, entity.ContentType);
            db.AddInParameter(command, "contentId", DbType.String, entity.ContentId);
            db.AddInParameter(command, "defaultAction", DbType.String, entity.DefaultAction);
            db.AddInParameter(command, "sortOrder", DbType.String, entity.SortOrder);
        }
        /// <summary>
        /// Get ActionContent
        /// </summary>
        /// <param name="contentType">contentType</param>
        /// <param name="contentId">contentId</param>
        /// <param name="actionId">actionId</param>
        /// <returns>ActionContent</returns>
        public ActionContent GetActionContent(ContentType contentType, int contentId, int actionId)
        {
            // A new Database and command are created on each call; nothing is reused between
            // methods.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminAction_GetActionContentByContentTypeIdActionId");
            database.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "actionId", DbType.Int32, actionId);

            // Stays null when no row matches. The loop reads every row and replaces the result
            // each time, so if two rows come back, the second row's values are returned.
            ActionContent actionContent = null;
            // The using block disposes the reader wrapper when reading ends or an exception
            // escapes the loop.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    actionContent = new ActionContent();
                    PopulateEntityFromReader(reader, actionContent);
                }
            }

            return actionContent;
        }
        /// <summary>
        /// Get ActionContents
        /// </summary>
        /// <param name="contentType">contentType</param>
        /// <param name="contentId">contentId</param>
        /// <returns>ActionContentCollection</returns>
        public ActionContentCollection GetActionContents(ContentType contentType, int contentId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicAction_GetActionContentByContentTypeIdContentIdList");
            database.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);

            // Starts empty and is returned even when no rows come back, so callers get an empty
            // collection rather than null.
            ActionContentCollection actionContents = new ActionContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ActionContent actionContent = new ActionContent();
                    PopulateEntityFromReader(reader, actionContent);
                    actionContents.Add(actionContent);
                }
            }

            return actionContents;
        }
        /// <summary>
        /// Delete ActionContentByContentTypeContentId
        /// </summary>
        /// <param name="contentType">contentType</param>
        /// <param name="contentId">contentId</param>
        public void DeleteActionContentByContentTypeContentId(ContentType contentType, int contentId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminAction_DeleteActionContentByContentTypeContentId");
            database.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            // ExecuteNonQuery's affected-row count is discarded, so a delete that matches nothing
            // looks the same to the caller as one that removes rows.
            database.ExecuteNonQuery(command);
        }
        /// <summary>
        /// Delete ActionContentBySiteId
        /// </summary>
        /// <param name="siteId">siteId</param>
        public void DeleteActionContentBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminAction_DeleteActionContentBySiteId");
            // Takes a site id rather than content keys; which rows belong to the site is decided
            // inside the procedure.
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }
        /// <summary>
        /// Delete vendor action content details
        /// </summary>
        /// <param name="vendorId"></param>
        public void DeleteActionContentByVendorId(int vendorId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminAction_DeleteActionContentByVendorId");
            database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the action content count by vendor id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <returns></returns>
        public int GetActionContentCountByVendorId(int vendorId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminAction_GetActionContentCountByVendorId");
            database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            // ExecuteScalar returns the first column of the first row as an object, and the cast
            // unboxes it. No row gives null and a NullReferenceException; a database NULL gives
            // DBNull and an InvalidCastException. A boxed long or decimal also throws, because
            // unboxing needs a boxed Int32.
            return (int)database.ExecuteScalar(command);
        }

        /// <summary>
        /// Gets the action content detail list by content type
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentIds"></param>
        /// <returns></returns>
        public ActionContentCollection GetActionContentList(ContentType contentType, string contentIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicAction_GetActionContentByContentTypeIdContentIdsList");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            // contentIds goes to the procedure unchanged as one String; this method never splits
            // it. The type parameter is named contentTypeId here, not contentType as in
            // GetActionContents, because each name must match its own procedure.
            database.AddInParameter(command, "contentIds", DbType.String, contentIds);

            ActionContentCollection ActionContents = new ActionContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ActionContent ActionContent = new ActionContent();
                    PopulateEntityFromReader(reader, ActionContent);
                    ActionContents.Add(ActionContent);
                }
            }

            return ActionContents;
        }

        /// <summary>
        /// Follows GetActionContentList step for step; only the procedure differs, so which rows
        /// count as enabled is decided there.
        /// </summary>
        public ActionContentCollection GetEnabledActionContent(ContentType contentType, string contentIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicAction_GetActionContentByContentTypeIdContentIdsEnabledList");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentIds", DbType.String, contentIds);

            ActionContentCollection ActionContents = new ActionContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ActionContent ActionContent = new ActionContent();
                    PopulateEntityFromReader(reader, ActionContent);
                    ActionContents.Add(ActionContent);
                }
            }

            return ActionContents;
        }

        public Dictionary<Int32, ActionContentCollection> GetVendorLevelActionContentInformation(ContentType contentType, string contentIds)
        {
            // Groups rows by item_id. For example, rows with item ids 5, 5 and 7 give {5: [first,
            // second], 7: [third]}. With no rows, the result is an empty dictionary.
            Dictionary<Int32, ActionContentCollection> actionContentDictionary = new Dictionary<int, ActionContentCollection>();
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminAction_GetVendorLevelActionContentByContentTypeIdProductModelIdList");
            database.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentIds", DbType.String, contentIds);
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ActionContent ActionContent = new ActionContent();
                    PopulateEntityFromReader(reader, ActionContent);
                    // item_id is read separately because the entity mapping does not store it; it
                    // only serves as the grouping key. Rows for one item need not be adjacent,
                    // since each row looks up its key.
                    Int32 itemId = reader.GetInt32("item_id");
                    if (actionContentDictionary.ContainsKey(itemId))
                    {
                        actionContentDictionary[itemId].Add(ActionContent);
                    }
                    else
                    {
                        // The first row for an item creates its collection; later rows for the
                        // same key go through the branch above.
                        actionContentDictionary[itemId] = new ActionContentCollection();
                        actionContentDictionary[itemId].Add(ActionContent);
                    }
                }
            }
            return actionContentDictionary;
        }

        /// <summary>
        /// Builds the same item_id grouping as GetVendorLevelActionContentInformation with another
        /// procedure; note that contentIds comes first here and second there.
        /// </summary>
        public Dictionary<Int32, ActionContentCollection> GetCategoryLevelActionContentInformation(string contentIds, ContentType contentType)
        {
            Dictionary<Int32, ActionContentCollection> actionContentDictionary = new Dictionary<int, ActionContentCollection>();
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminAction_GetCategoryLevelActionContentByContentTypeIdProductModelIdList");
            database.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentIds", DbType.String, contentIds);
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ActionContent ActionContent = new ActionContent();
                    PopulateEntityFromReader(reader, ActionContent);
                    Int32 itemId = reader.GetInt32("item_id");
                    if (actionContentDictionary.ContainsKey(itemId))
                    {
                        actionContentDictionary[itemId].Add(ActionContent);
                    }
                    else
                    {
                        actionContentDictionary[itemId] = new ActionContentCollection();
                        actionContentDictionary[itemId].Add(ActionContent);
                    }
                }
            }
            return actionContentDictionary;
        }
    }
}
