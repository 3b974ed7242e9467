using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
	///<summary>
	/// Implementation of the IGuidedBrowseSearchGroupDao interface.
	///</summary>
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class GuidedBrowseSearchGroupDao : BaseDao<GuidedBrowseSearchGroup>, IGuidedBrowseSearchGroupDao
	{
		/// <summary>
		/// Gets the insert stored procedure name.
		/// </summary>
		/// <value>
		/// The insert stored procedure name.
		/// </value>
		protected override string InsertStoredProcedureName
		{
			get { return "adminSearch_AddGuidedBrowseSearchGroup"; }
		}

		/// <summary>
		/// Gets the select stored procedure name.
		/// </summary>
		/// <value>
		/// The select stored procedure name.
		/// </value>
		protected override string SelectStoredProcedureName
		{
			get { return "publicSearch_GetGuidedBrowseSearchGroup"; }
		}

		/// <summary>
		/// Gets the name of the update stored procedure.
		/// </summary>
		/// <value>
		/// The name of the update stored procedure.
		/// </value>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminSearch_UpdateGuidedBrowseSearchGroup"; }
		}

		/// <summary>
		/// Gets the name of the delete stored procedure.
		/// </summary>
		/// <value>
		/// The name of the delete stored procedure.
		/// </value>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminSearch_DeleteGuidedBrowseSearchGroup"; }
		}

	    /// <summary>
        /// Populates the parameters from the entity.
		/// </summary>
		/// <param name="db">The instance of the db.</param>
		/// <param name="command">The instance of the command to populate.</param>
		/// <param name="entity">The instance of the entity.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, GuidedBrowseSearchGroup entity)
		{
            // The base class adds its own parameters first. Each name here must match a parameter
            // of the insert and update stored procedures.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "guidedBrowseId", DbType.Int32, entity.GuidedBrowseId);
            db.AddInParameter(command, "searchGroupId", DbType.Int32, entity.SearchGroupId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
            db.AddInParameter(command, "prefix", DbType.String, entity.Prefix);
            db.AddInParameter(command, "suffix", DbType.String, entity.Suffix);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
            db.AddInParameter(command, "includeAllOptions", DbType.Boolean, entity.IncludeAllOptions);
            // Enums are passed as their int values and cast back in PopulateEntityFromReader, so
            // the numeric values of GuidedBrowseType, NavigationLevel and ListType must stay
            // stable.
            db.AddInParameter(command, "guidedBrowseType", DbType.Int32, (int)entity.GuidedBrowseType);
            db.AddInParameter(command, "navigationLevel", DbType.Int32, (int)entity.NavigationLevel);
            db.AddInParameter(command, "listType", DbType.Int32, (int)entity.ListType);
		}

		/// <summary>
		/// Populates the entity from reader.
		/// </summary>
		/// <param name="reader">The instance of the reader.</param>
		/// <param name="entity">The instance of the entity to populate.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, GuidedBrowseSearchGroup entity)
		{
            base.PopulateEntityFromReader(reader, entity);
            // Column names don't always match the parameter names: prefix is read from prefix_text
            // and suffix from suffix_text.
            entity.GuidedBrowseId = reader.GetInt32("guided_browse_id");
            entity.SearchGroupId = reader.GetInt32("search_group_id");
            entity.Name = reader.GetString("name");
            entity.Description = reader.GetString("description");
            entity.Prefix = reader.GetString("prefix_text");
            entity.Suffix = reader.GetString("suffix_text");
            entity.SortOrder = reader.GetInt32("sort_order");
            entity.IncludeAllOptions = reader.GetBoolean("include_all_options");
            // An int with no matching enum member is cast without any check, so an unknown stored
            // value gets through as an undefined enum value.
            entity.GuidedBrowseType = (GuidedBrowseType)reader.GetInt32("guided_browse_type");
            entity.NavigationLevel = (NavigationLevel)reader.GetInt32("navigation_level");
            entity.ListType = (ListType)reader.GetInt32("list_type");
        }

        /// <summary>
        /// Gets the guided browse search groups by guided browse id.
        /// </summary>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="guidedBrowseType">The guided browse type.</param>
        /// <returns></returns>
        public GuidedBrowseSearchGroupCollection GetGuidedBrowseSearchGroupsByGuidedBrowseId(int guidedBrowseId, GuidedBrowseType guidedBrowseType)
        {
            // Uses the default database from configuration, like the other methods of this DAO.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetGuidedBrowseSearchGroupsByGuidedBrowseIdList");

            database.AddInParameter(command, "guidedBrowseId", DbType.Int32, guidedBrowseId);
            // The type narrows the match, so links of another type to the same guided browse id
            // are not returned.
            database.AddInParameter(command, "guidedBrowseType", DbType.Int32, (int)guidedBrowseType);

            GuidedBrowseSearchGroupCollection collection = new GuidedBrowseSearchGroupCollection();

            // Disposing the wrapper closes the reader. No rows gives an empty collection, never
            // null.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    GuidedBrowseSearchGroup guidedBrowseToSearchGroup = new GuidedBrowseSearchGroup();

                    // Uses the same mapping as the single-row select, so this procedure must
                    // return every column read above.
                    PopulateEntityFromReader(reader, guidedBrowseToSearchGroup);

                    collection.Add(guidedBrowseToSearchGroup);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes the guided browse search groups by guided browse id.
        /// </summary>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="guidedBrowseType">The guided browse type.</param>
        public void DeleteGuidedBrowseSearchGroupsByGuidedBrowseId(int guidedBrowseId, GuidedBrowseType guidedBrowseType)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Removes every link for the id and type in one call. Zero matching rows is not an
            // error.
            DbCommand command = database.GetStoredProcCommand("adminSearch_DeleteGuidedBrowseSearchGroupsByGuidedBrowseIdList");

            database.AddInParameter(command, "guidedBrowseId", DbType.Int32, guidedBrowseId);
            database.AddInParameter(command, "guidedBrowseType", DbType.Int32, (int)guidedBrowseType);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the guided browse search groups by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteGuidedBrowseSearchGroupsBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Deletes this site's links in one call.
            DbCommand command = database.GetStoredProcCommand("adminSearch_DeleteGuidedBrowseSearchGroupsBySiteIdList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            
            database.ExecuteNonQuery(command);
        }
	}
}
