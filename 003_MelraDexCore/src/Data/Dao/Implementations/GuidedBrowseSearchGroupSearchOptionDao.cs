using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
	///<summary>
	/// Implementation of the IGuidedBrowseSearchGroupSearchOptionDao interface.
	///</summary>
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class GuidedBrowseSearchGroupSearchOptionDao : BaseDao<GuidedBrowseSearchGroupSearchOption>, IGuidedBrowseSearchGroupSearchOptionDao
	{
		/// <summary>
		/// Gets the insert stored procedure name.
		/// </summary>
		/// <value>
		/// The insert stored procedure name.
		/// </value>
		protected override string InsertStoredProcedureName
		{
			get { return "adminSearch_AddGuidedBrowseSearchGroupSearchOption"; }
		}

		/// <summary>
		/// Gets the select stored procedure name.
		/// </summary>
		/// <value>
		/// The select stored procedure name.
		/// </value>
		protected override string SelectStoredProcedureName
		{
			get { return "publicSearch_GetGuidedBrowseSearchGroupSearchOption"; }
		}

		/// <summary>
		/// Gets the name of the update stored procedure.
		/// </summary>
		/// <value>
		/// The name of the update stored procedure.
		/// </value>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminSearch_UpdateGuidedBrowseSearchGroupSearchOption"; }
		}

		/// <summary>
		/// Gets the name of the delete stored procedure.
		/// </summary>
		/// <value>
		/// The name of the delete stored procedure.
		/// </value>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminSearch_DeleteGuidedBrowseSearchGroupSearchOption"; }
		}

	    /// <summary>
        /// Populates the parameters from the entity.
		/// </summary>
		/// <param name="db">The instance of the db.</param>
		/// <param name="command">The instance of the command to populate.</param>
		/// <param name="entity">The instance of the entity.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, GuidedBrowseSearchGroupSearchOption entity)
		{
            // The base class adds its own parameters first. The names must match the add and
            // update procedures.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, entity.GuidedBrowseSearchGroupId);
            db.AddInParameter(command, "searchOptionId", DbType.Int32, entity.SearchOptionId);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
		}

		/// <summary>
		/// Populates the entity from reader.
		/// </summary>
		/// <param name="reader">The instance of the reader.</param>
		/// <param name="entity">The instance of the entity to populate.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, GuidedBrowseSearchGroupSearchOption entity)
		{
            base.PopulateEntityFromReader(reader, entity);
            // The group id is read from guided_browse_to_search_group_id, not from a column named
            // after the property.
            entity.GuidedBrowseSearchGroupId = reader.GetInt32("guided_browse_to_search_group_id");
            entity.SearchOptionId = reader.GetInt32("search_option_id");
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        /// <summary>
        /// Gets the guided browse search group search options by guided browse search group id.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupId">The guided browse search group id.</param>
        /// <returns></returns>
        public GuidedBrowseSearchGroupSearchOptionCollection GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Runs with the default configured database.
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupIdList");

            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);

            GuidedBrowseSearchGroupSearchOptionCollection collection = new GuidedBrowseSearchGroupSearchOptionCollection();

            // Disposing the wrapper closes the reader. No rows gives an empty collection, never
            // null.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    GuidedBrowseSearchGroupSearchOption guidedBrowseSearchGroupToSearchOption = new GuidedBrowseSearchGroupSearchOption();

                    // Reuses the single-row mapping, so the list procedure must return the same
                    // columns.
                    PopulateEntityFromReader(reader, guidedBrowseSearchGroupToSearchOption);

                    collection.Add(guidedBrowseSearchGroupToSearchOption);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes the guided browse search group search options by guided browse search group id.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupId">The guided browse search group id.</param>
        public void DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Removes every option link of one group. Zero matching rows is not an error.
            DbCommand command = database.GetStoredProcCommand("adminSearch_DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupIdList");

            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the guided browse search group search options by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteGuidedBrowseSearchGroupSearchOptionsBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Site-wide delete, with the same parameter name as the other site deletes.
            DbCommand command = database.GetStoredProcCommand("adminSearch_DeleteGuidedBrowseSearchGroupSearchOptionsBySiteIdList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }
	}
}
