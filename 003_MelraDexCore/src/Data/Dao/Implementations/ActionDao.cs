/*
 * Maps Action entities to and from stored procedures. Each method opens the default Enterprise
 * Library Database, binds input parameters, and then either executes a command or reads rows.
 * Property overrides name the procedures for the base class's delete, insert, update and detail
 * select, and the two Populate overrides convert between Action fields and columns or parameters.
 * List methods build an ActionCollection from every returned row, both GetAction overloads use at
 * most the first row, and the delete and update methods return nothing. The class is sealed and
 * declares no fields.
 */
using System;
using System.Data;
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
    public sealed class ActionDao : BaseDao<Action>, IActionDao
    {
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminAction_DeleteAction";
            }
        }

        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminAction_AddAction";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminAction_UpdateAction";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicAction_GetActionDetail";
            }
        }

        /// <summary>
        /// Runs the base mapping first, then reads the Action columns by name. landing_page_id is
        /// the only column read as a nullable int, so LandingPageId can come back null. action_type
        /// is cast to ActionType without a range check, so an int with no named member still comes
        /// through.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Action entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetInt32("site_id");
            entity.ActionType = (ActionType)reader.GetInt32("action_type");
            entity.Name = reader.GetString("name");
            entity.Title = reader.GetString("title");
            entity.LandingPageId = reader.GetNullableInt32("landing_page_id");
            entity.AlternateLinkText = reader.GetString("alternate_link_text");
        }

        /// <summary>
        /// ActionType is converted to its int value before binding. LandingPageId is passed as a
        /// nullable int, so a missing landing page reaches the procedure as a null argument rather
        /// than a number.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Action entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "actionType", DbType.Int32, (int)entity.ActionType);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "title", DbType.String, entity.Title);
            db.AddInParameter(command, "landingPageId", DbType.Int32, entity.LandingPageId);
            db.AddInParameter(command, "alternateLinkText", DbType.String, entity.AlternateLinkText);
        }

        /// <summary>
        /// Delete actions by siteId
        /// </summary>
        /// <param name="siteId">siteId</param>
        public void DeleteActionsBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminAction_DeleteActionBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // The affected-row count is discarded, so a site with no actions deletes nothing and
            // the call still completes normally.
            database.ExecuteNonQuery(command);
        }
        /// <summary>
        /// Get actions by siteId
        /// </summary>
        /// <param name="siteId">siteId</param>
        /// <returns>action collection</returns>
        public ActionCollection GetActionsBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicAction_GetActionsBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
           // Starts empty and is returned as is when the site has no actions, so the result is
           // never null.
           ActionCollection actions = new ActionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Action action = new Action();
                    PopulateEntityFromReader(reader, action);
                    actions.Add(action);
                }
            }

            return actions;
        }

        /// <summary>
        /// Get actions by siteId and action type
        /// </summary>
        /// <param name="siteId">siteId</param>
        /// <param name="actionType">actionType</param>
        /// <returns>ActionCollection</returns>
        public ActionCollection GetActionsBySiteIdActionType(int siteId, ActionType actionType)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Unlike GetActionsBySiteId, this filters by action type too; both values go to the
            // procedure as Int32.
            DbCommand command = database.GetStoredProcCommand("adminAction_GetActionsBySiteIdActionType");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "actionType", DbType.Int32, (int)actionType);
           ActionCollection actions = new ActionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Action action = new Action();
                    PopulateEntityFromReader(reader, action);
                    actions.Add(action);
                }
            }

            return actions;
        }

        /// <summary>
        /// Get Action
        /// </summary>
        /// <param name="siteId">siteId</param>
        /// <param name="actionType">actionType</param>
        /// <param name="name">name</param>
        /// <returns>Action</returns>
        public Action GetAction(int siteId, ActionType actionType, string name)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicAction_GetActionsBySiteIdActionTypeNameDetail");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "actionType", DbType.Int32, (int)actionType);
            database.AddInParameter(command, "name", DbType.String, name);

            // Only the first row is read. If the procedure returns two rows, the second is
            // ignored; with none, the method returns null.
            Action action =  null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    action = new Action();
                    PopulateEntityFromReader(reader, action);
                }
            }

            return action;
        }

        /// <summary>
        /// Get Action
        /// </summary>
        /// <param name="siteId">siteId</param>
        /// <param name="actionName">actionName</param>
        /// <returns>Action</returns>
        public Action GetAction(int siteId, string actionName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Looks up by action name alone, without an action type, so the procedure chooses
            // among same-named actions of different types. This method keeps only the first row it
            // returns.
            DbCommand command = database.GetStoredProcCommand("adminAction_GetActionBySiteIdActionNameDetail");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "actionName", DbType.String, actionName);
            
            Action action = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    action = new Action();
                    PopulateEntityFromReader(reader, action);
                }
            }

            return action;
        }
        /// <summary>
        /// Get updated actions
        /// </summary>
        /// <param name="limit">limit</param>
        /// <returns>Action collection</returns>
        public ActionCollection GetUpdatedActions(int limit)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminAction_GetModifiedActions");
            // limit reaches the procedure unchecked, so zero or negative values go through as
            // given and their meaning is set there.
            database.AddInParameter(command, "limit", DbType.Int32, limit);
            ActionCollection actions = new ActionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Action action = new Action();
                    PopulateEntityFromReader(reader, action);
                    actions.Add(action);
                }
            }

            return actions;
        }
        /// <summary>
        /// Update modified status of Actions
        /// </summary>
        /// <param name="actionIds">actionIds</param>
        /// <param name="contentModified">contentModified</param>
        public void UpdateModifiedStatusOfActions(string actionIds, bool contentModified)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminAction_UpdateActionContentModifiedStatus");
            // actionIds is sent as one String and is not split here; contentModified is sent as a
            // Boolean flag that applies to every id in that string.
            database.AddInParameter(command, "actionIds", DbType.String, actionIds);
            database.AddInParameter(command, "contentModified", DbType.Boolean, contentModified);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Uses the same row mapping and empty-collection behaviour as GetActionsBySiteId; only the
        /// procedure, and so the selection of actions, differs.
        /// </summary>
        public ActionCollection GetQuestionaireTypeActions(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicAction_GetQuestionaireTypeActionsBySite");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            ActionCollection actions = new ActionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Action action = new Action();
                    PopulateEntityFromReader(reader, action);
                    actions.Add(action);
                }
            }

            return actions;
        }

    }
}
