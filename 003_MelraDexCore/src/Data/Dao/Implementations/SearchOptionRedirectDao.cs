/*
 * Stores redirects from one search option id to another. It maps source_option_id and
 * destination_option_id for the BaseDao stored procedures, and adds a lookup by source and a bulk
 * delete by site. The class carries an Interceptor attribute naming CachingInterceptor.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interception.Interceptor(typeof(Caching.CachingInterceptor))]
    public sealed class SearchOptionRedirectDao : BaseDao<SearchOptionRedirect>, ISearchOptionRedirectDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminSearchCategory_AddSearchOptionRedirect"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicSearchCategory_GetSearchOptionRedirectDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminSearchCategory_UpdateSearchOptionRedirect"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminSearchCategory_DeleteSearchOptionRedirect"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, SearchOptionRedirect entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            // Both properties hold plain integer option ids, not option objects.
            entity.SourceOption = reader.GetInt32("source_option_id");
            entity.DestinationOption = reader.GetInt32("destination_option_id");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, SearchOptionRedirect entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // Sent after the base parameters, under camelCase names that must match the
            // procedure's declared parameters.
            db.AddInParameter(command, "sourceOptionId", DbType.Int32, entity.SourceOption);
            db.AddInParameter(command, "destinationOptionId", DbType.Int32, entity.DestinationOption);
        }

        /// <summary>
        /// Returns null when the source has no redirect. If the procedure yields several rows, only
        /// the first is read.
        /// </summary>
        public SearchOptionRedirect GetSearchOptionRedirectBySource(int sourceOptionId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionRedirectBySource");
            database.AddInParameter(command, "sourceOptionId", DbType.Int32, sourceOptionId);
            SearchOptionRedirect entity = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    entity = new SearchOptionRedirect();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Removes every redirect the procedure associates with the site in one call. Nothing is
        /// read back, so callers cannot learn how many rows were affected.
        /// </summary>
        public void DeleteSearchOptionRedirectsBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearchCategory_DeleteSearchOptionRedirectsBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }
    }
}
