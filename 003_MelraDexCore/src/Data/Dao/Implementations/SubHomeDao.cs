using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Provides an SQL Server based data access layer for subhomes.
    /// </summary>
    /// <since>3.4.0</since>
    /// <version>3.7.0</version>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class SubHomeDao : BaseDao<SubHome>, ISubHomeDao
    {
        #region Overrides of BaseDao<SubHome>

        /// <summary>
        /// Gets the name of the stored procedure used to insert the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to insert the record.
        /// </value>
        protected override string InsertStoredProcedureName
        {
            get { return "adminSubHome_AddSubHome"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to select the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to select the record.
        /// </value>
        protected override string SelectStoredProcedureName
        {
            get { return "publicSubhome_GetSubHomeDetail"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to update the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to update the record.
        /// </value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminSubHome_UpdateSubHome"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to delete the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to delete the record.
        /// </value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminSubHome_DeleteSubHome"; }
        }

        /// <summary>
        /// Populates the entity's all properties (except parent properties) using the supplied reader.
        /// </summary>
        /// <param name="reader">The reader to read from.</param>
        /// <param name="entity">The entity to populate..</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, SubHome entity)
        {
            // The base class fills the shared columns first. Every subhome list procedure below
            // reuses this method, so each result set must return these exact column names.
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetInt32("site_id");
            entity.CategoryId = reader.GetInt32("category_id");
            entity.Name = reader.GetString("name");
            entity.DisplayName = reader.GetString("display_name");
            entity.SubHomeOrder = reader.GetInt32("subhome_order");
        }

        /// <summary>
        /// Populates the supplied command's parameters collection using the supplied entity.
        /// </summary>
        /// <param name="db">The database object used.</param>
        /// <param name="command">The command whose parameters will be populated.</param>
        /// <param name="entity">The entity containing values to populate command with.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, SubHome entity)
        {
            // The base class adds the common parameters first. The same method builds both the
            // insert and the update command, so both procedures must accept these parameter names.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "categoryId", System.Data.DbType.Int32, entity.CategoryId);
            db.AddInParameter(command, "name", System.Data.DbType.String, entity.Name);
            db.AddInParameter(command, "displayName", System.Data.DbType.String, entity.DisplayName);
            db.AddInParameter(command, "subhomeOrder", System.Data.DbType.String, entity.SubHomeOrder);
        }

        #endregion

        /// <summary>
        /// Gets the sub homes for specified site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns>The sub homes for specified site id.</returns>
        public SubHomeCollection GetSubHomesBySiteId(int siteId)
        {
            // Each call creates a Database from the default configuration. The using block
            // disposes the reader before the collection is returned.
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicSubHome_GetSubHomeBySiteIdList");
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            var result = new SubHomeCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // An empty result set gives an empty collection, never null.
                while (reader.Read())
                {
                    var subhome = new SubHome();
                    PopulateEntityFromReader(reader, subhome);
                    result.Add(subhome);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the enabled subhomes for specified site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns>The enabled subhomes for specified site id.</returns>
        /// <since>3.4.0</since>
        public SubHomeCollection GetEnabledSubHomesBySiteId(int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            // Same shape as GetSubHomesBySiteId. Only the procedure differs, and that procedure
            // decides what counts as enabled.
            DbCommand command = db.GetStoredProcCommand("publicSubHome_GetEnabledSubHomeBySiteIdList");
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            var result = new SubHomeCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var subhome = new SubHome();
                    PopulateEntityFromReader(reader, subhome);
                    result.Add(subhome);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the sub homes for specified site id by using sort field and sort order.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="sortBy">The sort field.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <returns>The sub homes for specified site id.</returns>
        /// <since>3.7.0</since>
        public SubHomeCollection GetSubHomesBySiteIdWithSorting(int siteId, string sortBy, string sortOrder)
        {
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSubHome_GetSubHomesBySiteIdListWithSorting");
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            // sortBy and sortOrder go to the procedure unchanged. Nothing here checks them, so the
            // procedure alone decides which values it accepts.
            db.AddInParameter(command, "sortBy", System.Data.DbType.String, sortBy);
            db.AddInParameter(command, "sortOrder", System.Data.DbType.String, sortOrder);
            var result = new SubHomeCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var subhome = new SubHome();
                    PopulateEntityFromReader(reader, subhome);
                    result.Add(subhome);
                }
            }
            return result;
        }
    } //SubHomeDao
} //MelraDex.Core.Data.Dao.Implementations
