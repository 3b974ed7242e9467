/*
 * Reads and writes guided browse records through stored procedures, mapping each GuidedBrowse
 * property to a named procedure parameter and back from a result column. The four overridden name
 * properties and the two populate methods supply procedure names and mappings to
 * BaseDao<GuidedBrowse>. The public methods add lookups and deletes by category or by site. Each
 * public method creates the default configured database and runs one stored procedure; the lookups
 * then fill one entity per row through PopulateEntityFromReader.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof (CachingInterceptor))]
    public sealed class GuidedBrowseDao : BaseDao<GuidedBrowse>, IGuidedBrowseDao
    {
        #region protected properties

        protected override string InsertStoredProcedureName { get { return "adminSearch_AddGuidedBrowse"; } }
        protected override string SelectStoredProcedureName { get { return "publicSearch_GetGuidedBrowse"; } }
        protected override string UpdateStoredProcedureName { get { return "adminSearch_UpdateGuidedBrowse"; } }
        protected override string DeleteStoredProcedureName { get { return "adminSearch_DeleteGuidedBrowse"; } }

        #endregion

        #region protected methods
        /// <summary>
        /// The base implementation runs first, so its parameters are added before these. Each name
        /// must match the stored procedure's own parameter name. StartingMethod is sent as its
        /// enum's int value, so that number is what the database holds.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, GuidedBrowse entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "categoryId", DbType.Int32, entity.CategoryId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "prefix", DbType.String, entity.Prefix);
            db.AddInParameter(command, "suffix", DbType.String, entity.Suffix);
            db.AddInParameter(command, "namingRule", DbType.String, entity.NamingRule);
            db.AddInParameter(command, "pageSize", DbType.Int32, entity.PageSize);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
            db.AddInParameter(command, "startingMethod", DbType.Int32, (int)entity.StartingMethod);
            db.AddInParameter(command, "includeInSitemap", DbType.Boolean, entity.IncludeInSitemap);
            db.AddInParameter(command, "prebuilt", DbType.Boolean, entity.Prebuilt);
        }

        /// <summary>
        /// Column names must match the result set of every procedure read through this method,
        /// including the two list procedures below. starting_method is cast back to
        /// GuidedBrowseStartingMethod, so the enum's numeric values must keep matching the stored
        /// ones.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, GuidedBrowse entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.CategoryId = reader.GetInt32("category_id");
            entity.Name = reader.GetString("name");
            entity.Prefix = reader.GetString("prefix_text");
            entity.Suffix = reader.GetString("suffix_text");
            entity.NamingRule = reader.GetString("naming_rule");
            entity.PageSize = reader.GetInt32("page_size");
            entity.SortOrder = reader.GetInt32("sort_order");
            entity.StartingMethod = (GuidedBrowseStartingMethod)reader.GetInt32("starting_method");
            entity.IncludeInSitemap = reader.GetBoolean("include_in_sitemap");
            entity.Prebuilt = reader.GetBoolean("prebuilt");
        }
        #endregion

        #region public methods

        /// <summary>
        /// Returns an empty collection when the category has no rows. The using block disposes the
        /// reader once every row has been read.
        /// </summary>
        public GuidedBrowseCollection GetGuidedBrowsesByCategoryId(int categoryId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "publicSearch_GetGuidedBrowsesByCategoryIdList";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            database.AddInParameter(dbCommand, "categoryId", DbType.Int32, categoryId);

            GuidedBrowseCollection guidedBrowses = new GuidedBrowseCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    GuidedBrowse guidedBrowse = new GuidedBrowse();
                    PopulateEntityFromReader(reader, guidedBrowse);
                    guidedBrowses.Add(guidedBrowse);
                }
            }
            return guidedBrowses;
        }

        /// <summary>
        /// Deletes for the whole category in one stored procedure call; the affected-row count from
        /// ExecuteNonQuery is discarded.
        /// </summary>
        public void DeleteGuidedBrowsesByCategoryId(int categoryId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "adminSearch_DeleteGuidedBrowsesByCategoryIdList";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            database.AddInParameter(dbCommand, "categoryId", DbType.Int32, categoryId);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Fills rows the same way as GetGuidedBrowsesByCategoryId, but filters by site through a
        /// different procedure.
        /// </summary>
        public GuidedBrowseCollection GetGuidedBrowsesBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "publicSearch_GetGuidedBrowsesBySiteIdList";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

            GuidedBrowseCollection guidedBrowses = new GuidedBrowseCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    GuidedBrowse guidedBrowse = new GuidedBrowse();
                    PopulateEntityFromReader(reader, guidedBrowse);
                    guidedBrowses.Add(guidedBrowse);
                }
            }
            return guidedBrowses;
        }

        /// <summary>
        /// Deletes for the whole site in one stored procedure call, again without reading the
        /// affected-row count.
        /// </summary>
        public void DeleteGuidedBrowsesBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "adminSearch_DeleteGuidedBrowsesBySiteIdList";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(dbCommand);
        }
        #endregion
    }
}
