using System;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;


namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// This class provides CRUD data access operations abstraction for the
    /// PrebuiltGuidedBrowse entity. The PrebuiltGuidedBrowse is a hidden
    /// keyword-based facet.
    /// </summary>
    public class PrebuiltGuidedBrowseDao: BaseDao<PrebuiltGuidedBrowse>, IPrebuiltGuidedBrowseDao
    {
        #region Protected Properties

        /// <summary>
        /// This property returns the stored procedure name to be used to
        /// insert a record for the entity.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminSearch_AddPrebuiltGuidedBrowse";
            }
        }
        
        /// <summary>
        /// This property returns the stored procedure name to be used to
        /// get the details for the entity.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get
            {
                return "adminSearch_GetPrebuiltGuidedBrowseDetail";
            }
        }

        /// <summary>
        /// This property returns the stored procedure name to be used to
        /// update a record for the entity.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminSearch_UpdatePrebuiltGuidedBrowse";
            }
        }

        /// <summary>
        /// This property returns the stored procedure name to be used to
        /// delete a record for the entity.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminSearch_DeletePrebuiltGuidedBrowse";
            }
        }

        #endregion Protected Properties

        #region Protected Methods

        /// <summary>
        /// This method populates the entity properties based on
        /// the current record in the NullableDataReader instance.
        /// </summary>
        /// <param name="reader">The NullableDataReader instance which has the latest record</param>
        /// <param name="entity">The entity object whose values need to be set.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PrebuiltGuidedBrowse entity)
        {
            // The base call fills the shared columns first; the columns read below must all be
            // present in every result set handed to this method, so each stored procedure used
            // here has to return the full prebuilt guided browse column list.
            base.PopulateEntityFromReader(reader, entity);

            // The stored integer is cast straight to the enum without a range check, so an id with
            // no matching GuidedBrowseType member still produces a value of that enum type.
            entity.GuidedBrowseType = (GuidedBrowseType)reader.GetInt32("guided_browse_type_id");
            entity.GuidedBrowseId = reader.GetInt32("guided_browse_id");
            entity.GuidedBrowseSearchOptions = reader.GetString("guided_browse_search_options");
            entity.StartCharacter = reader.GetString("start_character");
            entity.RangeIndex = reader.GetInt32("range_index");
            entity.StartSearchOptionName = reader.GetString("start_search_option_name");
            entity.EndSearchOptionName = reader.GetString("end_search_option_name");
            entity.StartSearchOptionId = reader.GetInt32("start_search_option_id");
            entity.EndSearchOptionId = reader.GetInt32("end_search_option_id");
            entity.AllSearchOptionIds = reader.GetString("all_search_option_ids");
            entity.PreviousSearchOptions = reader.GetString("previous_search_options");
            entity.FixedGuidedBrowseSearchOptions = reader.GetString("fixed_guided_browse_search_options");
        }

        /// <summary>
        /// This method populates the parameters for the DbCommand based on
        /// the values in the entity instance
        /// </summary>
        /// <param name="db">The Database instance for which the command instance is created.</param>
        /// <param name="command">The DbCommand instance whose parameters need to be populated.</param>
        /// <param name="entity">The entity object whose values need to be used then populating the command parameters</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PrebuiltGuidedBrowse entity)
        {
            // The base parameters are added before the entity-specific ones, and the same method
            // serves both insert and update, so every stored procedure named above must accept all
            // of these parameter names.
            base.PopulateParametersFromEntity(db, command, entity);

            // The enum is sent as its underlying integer so that it matches the
            // guided_browse_type_id column read back in PopulateEntityFromReader.
            db.AddInParameter(command, "@guidedBrowseTypeId", DbType.Int32, (int)entity.GuidedBrowseType);
            db.AddInParameter(command, "@guidedBrowseId", DbType.Int32, entity.GuidedBrowseId);
            db.AddInParameter(command, "@guidedBrowseSearchOptions", DbType.String, entity.GuidedBrowseSearchOptions);
            db.AddInParameter(command, "@startCharacter", DbType.String, entity.StartCharacter);
            db.AddInParameter(command, "@rangeIndex", DbType.Int32, entity.RangeIndex);
            db.AddInParameter(command, "@startSearchOptionName", DbType.String, entity.StartSearchOptionName);
            db.AddInParameter(command, "@endSearchOptionName", DbType.String, entity.EndSearchOptionName);
            db.AddInParameter(command, "@startSearchOptionId", DbType.Int32, entity.StartSearchOptionId);
            db.AddInParameter(command, "@endSearchOptionId", DbType.Int32, entity.EndSearchOptionId);
            // AllSearchOptionIds, PreviousSearchOptions and FixedGuidedBrowseSearchOptions travel
            // as single strings; any list structure inside them is opaque here and is passed
            // through unchanged.
            db.AddInParameter(command, "@allSearchOptionIds", DbType.String, entity.AllSearchOptionIds);
            db.AddInParameter(command, "@previousSearchOptions", DbType.String, entity.PreviousSearchOptions);
            db.AddInParameter(command, "@fixedGuidedBrowseSearchOptions", DbType.String, entity.FixedGuidedBrowseSearchOptions);
        }

        #endregion Protected Methods

        #region IPrebuiltGuidedBrowseDao Members
        /// <summary>
        /// This method returns a collection of PrebuiltGuidedBrowse entity for a specific 
        /// guided browse type, guided browse Id, main index selection and browse search options.
        /// The collection is empty if no matching records exist.
        /// </summary>
        /// <param name="guidedBrowseType">The guided browse type of the property to be fetched.</param>
        /// <param name="guidedBrowseId">The guided browse Id of the property to be fetched.</param>
        /// <param name="mainIndexSelection">The main index selection of the products to be search with.</param>
        /// <param name="browseSearchOptions">The current result set's search options.</param>
        /// <returns>A collection of PrebuiltGuidedBrowse entity or empty.</returns>
        public PrebuiltGuidedBrowseCollection GetPrebuiltGuidedBrowseSearchInformation(GuidedBrowseType guidedBrowseType, int guidedBrowseId,
            string mainIndexSelection, string browseSearchOptions)
        {
            // Each call gets its Database from the default configuration, so every lookup in this
            // class runs against that one configured connection.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("publicSearch_GetPrebuiltGuidedBrowseSearchInformation");

            // Parameter names here carry no "@" prefix, unlike PopulateParametersFromEntity; both
            // forms reach the same stored procedure parameters by name, so the order they are
            // added in does not matter.
            database.AddInParameter(dbCommand, "guidedBrowseTypeId", DbType.Int32, (int)guidedBrowseType);
            database.AddInParameter(dbCommand, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(dbCommand, "browseSearchOptions", DbType.String, browseSearchOptions);
            database.AddInParameter(dbCommand, "guidedBrowseId", DbType.Int32, guidedBrowseId);

            PrebuiltGuidedBrowseCollection collection = new PrebuiltGuidedBrowseCollection();

            // Disposing the wrapper closes the reader, which lets the connection opened by
            // ExecuteReader be released once all rows are read.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                // Every returned row becomes one entity; a procedure that returns no rows yields
                // an empty collection, never null.
                while (reader.Read())
                {
                    PrebuiltGuidedBrowse entity = new PrebuiltGuidedBrowse();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// This method returns a collection of PrebuiltGuidedBrowse entity for a specific 
        /// guided browse type, guided browse Id, and previous search options. The collection
        /// is empty if no matching records exist.
        /// </summary>
        /// <param name="guidedBrowseType">The guided browse type of the property to be fetched.</param>
        /// <param name="guidedBrowseId">The guided browse Id of the property to be fetched.</param>
        /// <param name="previousSearchOptions">The previous search options.</param>
        /// <returns>A collection of PrebuiltGuidedBrowse entity or empty.</returns>
        public PrebuiltGuidedBrowseCollection GetAllPrebuiltGuidedBrowseWithPreSearchInformation(GuidedBrowseType guidedBrowseType,
            int guidedBrowseId, string previousSearchOptions)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("publicSearch_GetAllPrebuiltGuidedBrowseWithPreSearchInformation");

            database.AddInParameter(dbCommand, "guidedBrowseTypeId", DbType.Int32, (int)guidedBrowseType);
            // Only the previous search options are sent here, which sets this lookup apart from
            // the post-search variant that sends the current browse search options instead.
            database.AddInParameter(dbCommand, "previousSearchOptions", DbType.String, previousSearchOptions);
            database.AddInParameter(dbCommand, "guidedBrowseId", DbType.Int32, guidedBrowseId);

            PrebuiltGuidedBrowseCollection collection = new PrebuiltGuidedBrowseCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    PrebuiltGuidedBrowse entity = new PrebuiltGuidedBrowse();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// This method returns a collection of PrebuiltGuidedBrowse entity for a specific 
        /// guided browse type, guided browse Id, and browse search options. The collection
        /// is empty if no matching records exist.
        /// </summary>
        /// <param name="guidedBrowseType">The guided browse type of the property to be fetched.</param>
        /// <param name="guidedBrowseId">The guided browse Id of the property to be fetched.</param>
        /// <param name="browseSearchOptions">The current result set's search options.</param>
        /// <returns>A collection of PrebuiltGuidedBrowse entity or empty.</returns>
        public PrebuiltGuidedBrowseCollection GetAllPrebuiltGuidedBrowseWithPostSearchInformation(GuidedBrowseType guidedBrowseType,
            int guidedBrowseId, string browseSearchOptions)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("publicSearch_GetAllPrebuiltGuidedBrowseWithPostSearchInformation");

            database.AddInParameter(dbCommand, "guidedBrowseTypeId", DbType.Int32, (int)guidedBrowseType);
            database.AddInParameter(dbCommand, "browseSearchOptions", DbType.String, browseSearchOptions);
            database.AddInParameter(dbCommand, "guidedBrowseId", DbType.Int32, guidedBrowseId);

            PrebuiltGuidedBrowseCollection collection = new PrebuiltGuidedBrowseCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    PrebuiltGuidedBrowse entity = new PrebuiltGuidedBrowse();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// This method returns a collection of PrebuiltGuidedBrowse entity for a specific 
        /// guided browse type, guided browse Id, browse search options, and previous search options. 
        /// The collection is empty if no matching records exist.
        /// </summary>
        /// <param name="guidedBrowseType">The guided browse type of the property to be fetched.</param>
        /// <param name="guidedBrowseId">The guided browse Id of the property to be fetched.</param>
        /// <param name="previousSearchOptions">The previous search options.</param>
        /// <param name="browseSearchOptions">The current result set's search options.</param>
        /// <returns>A collection of PrebuiltGuidedBrowse entity or empty.</returns>
        public PrebuiltGuidedBrowseCollection GetAllPrebuiltGuidedBrowseWithPreAndPostSearchInformation(
            GuidedBrowseType guidedBrowseType, int guidedBrowseId, string previousSearchOptions, string browseSearchOptions)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("publicSearch_GetAllPrebuiltGuidedBrowseWithPreAndPostSearchInformation");

            database.AddInParameter(dbCommand, "guidedBrowseTypeId", DbType.Int32, (int)guidedBrowseType);
            // Both the current and the previous search options are sent, so a match depends on the
            // pair together rather than on either one alone.
            database.AddInParameter(dbCommand, "browseSearchOptions", DbType.String, browseSearchOptions);
            database.AddInParameter(dbCommand, "previousSearchOptions", DbType.String, previousSearchOptions);
            database.AddInParameter(dbCommand, "guidedBrowseId", DbType.Int32, guidedBrowseId);

            PrebuiltGuidedBrowseCollection collection = new PrebuiltGuidedBrowseCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    PrebuiltGuidedBrowse entity = new PrebuiltGuidedBrowse();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// This method returns a filtered collection of fixed PrebuiltGuidedBrowse entity for a specific 
        /// guided browse type, guided browse Id and a filter. The collection is empty if no matching records exist.
        /// </summary>
        /// <param name="guidedBrowseType">The guided browse type of the property to be fetched.</param>
        /// <param name="guidedBrowseId">The guided browse Id of the property to be fetched.</param>
        /// <param name="filter">The current result set's search options filter.</param>
        /// <returns>A collection of PrebuiltGuidedBrowse entity or empty.</returns>
        public PrebuiltGuidedBrowseCollection GetValidPrebuiltFixedGuidedBrowsesWithOptions(GuidedBrowseType guidedBrowseType,
            int guidedBrowseId, string filter)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("publicSearch_GetValidPrebuiltFixedGuidedBrowsesWithOptions");

            database.AddInParameter(dbCommand, "guidedBrowseTypeId", DbType.Int32, (int)guidedBrowseType);
            database.AddInParameter(dbCommand, "guidedBrowseId", DbType.Int32, guidedBrowseId);
            // The filter string goes to the procedure unchanged; how it narrows the fixed guided
            // browses is decided there.
            database.AddInParameter(dbCommand, "filter", DbType.String, filter);

            PrebuiltGuidedBrowseCollection collection = new PrebuiltGuidedBrowseCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    PrebuiltGuidedBrowse entity = new PrebuiltGuidedBrowse();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// This method returns a PrebuiltGuidedBrowse entity for a specific 
        /// guided browse type, guided browse Id, main index selection, browse search options
        /// and range index. It returns null if no matching record exists.
        /// </summary>
        /// <param name="guidedBrowseType">The guided browse type of the property to be fetched.</param>
        /// <param name="guidedBrowseId">The guided browse Id of the property to be fetched.</param>
        /// <param name="mainIndexSelection">The main index selection of the products to be search with.</param>
        /// <param name="browseSearchOptions">The current result set's search options.</param>
        /// <param name="rangeIndex">The range index of the prebuilt guided browse range.</param>
        /// <returns>A PrebuiltGuidedBrowse entity or null.</returns>
        public PrebuiltGuidedBrowse GetPrebuiltGuidedBrowseSegment(GuidedBrowseType guidedBrowseType, int guidedBrowseId,
            string mainIndexSelection, string browseSearchOptions, int rangeIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("publicSearch_GetPrebuiltGuidedBrowseSegment");

            database.AddInParameter(dbCommand, "guidedBrowseTypeId", DbType.Int32, (int)guidedBrowseType);
            database.AddInParameter(dbCommand, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(dbCommand, "browseSearchOptions", DbType.String, browseSearchOptions);
            // The range index picks one segment of the range, so at most one row is expected and
            // only the first one is read.
            database.AddInParameter(dbCommand, "rangeIndex", DbType.Int32, rangeIndex);
            database.AddInParameter(dbCommand, "guidedBrowseId", DbType.Int32, guidedBrowseId);

            PrebuiltGuidedBrowse entity = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                // Only the first row is read; any further rows are discarded when the reader is
                // disposed, and with no rows the method returns null.
                if (reader.Read())
                {
                    entity = new PrebuiltGuidedBrowse();
                    this.PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// This method deletes the PrebuiltGuidedBrowse entity for a specific 
        /// guided browse type and guided browse Id.
        /// </summary>
        /// <param name="guidedBrowseType">The guided browse type of the property to be fetched.</param>
        /// <param name="guidedBrowseId">The guided browse Id of the property to be fetched.</param>
        public void DeletePrebuiltGuidedBrowse(GuidedBrowseType guidedBrowseType, int guidedBrowseId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // This removes every row for the type and id pair in one call, unlike the inherited
            // delete, which uses the single-record procedure named above.
            DbCommand dbCommand = database.GetStoredProcCommand("adminSearch_DeletePrebuiltGuidedBrowseByGuideBrowseTypeIdGuidedBrowseId");

            database.AddInParameter(dbCommand, "guidedBrowseTypeId", DbType.Int32, (int)guidedBrowseType);
            database.AddInParameter(dbCommand, "guidedBrowseId", DbType.Int32, guidedBrowseId);
            
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// This method updates the guided browse Id of a prebuilt guided browse range.
        /// </summary>
        /// <param name="tempGuidedBrowseId">The temprorary guided browse Id.</param>
        /// <param name="realGuidedBrowseId">The real guided browse Id.</param>
        public void UpdatePrebuiltGuidedBrowseGuidedBrowseId(int tempGuidedBrowseId, int realGuidedBrowseId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Rows stored under the temporary guided browse id are moved to the real id in one
            // statement; the temporary id has to be known when this runs, or no rows are changed.
            DbCommand dbCommand = database.GetStoredProcCommand("adminSearch_UpdatePrebuiltGuidedBrowseTempGuidedBrowseIdByRealGuidedBrowseId");

            database.AddInParameter(dbCommand, "tempGuidedBrowseId", DbType.Int32, tempGuidedBrowseId);
            database.AddInParameter(dbCommand, "realGuidedBrowseId", DbType.Int32, realGuidedBrowseId);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// This method returns a collection of PrebuiltGuidedBrowse entity for a specific 
        /// guided browse type, guided browse Id. This method is used in Admin Category section
        /// to generate all the permutaions that are possible from all the prebuilt guided breaowse
        /// statistics available currently. The collection
        /// is empty if no matching records exist.
        /// </summary>
        /// <param name="guidedBrowseType">The guided browse type of the property to be fetched.</param>
        /// <param name="guidedBrowseId">The guided browse Id of the property to be fetched.</param>
        /// <returns>A collection of PrebuiltGuidedBrowse entity or empty.</returns>
        public PrebuiltGuidedBrowseCollection GetPrebuiltGuidedBrowsePermutations(GuidedBrowseType guidedBrowseType,
            int guidedBrowseId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // This lookup takes only the type and id, with no search-option filter, so it returns
            // every row stored for that guided browse.
            DbCommand dbCommand = database.GetStoredProcCommand("adminCategory_GetPrebuiltGuidedBrowsePermutations");

            database.AddInParameter(dbCommand, "guidedBrowseTypeId", DbType.Int32, (int)guidedBrowseType);
            database.AddInParameter(dbCommand, "guidedBrowseId", DbType.Int32, guidedBrowseId);

            PrebuiltGuidedBrowseCollection collection = new PrebuiltGuidedBrowseCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    PrebuiltGuidedBrowse entity = new PrebuiltGuidedBrowse();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }
        #endregion
    }
}
