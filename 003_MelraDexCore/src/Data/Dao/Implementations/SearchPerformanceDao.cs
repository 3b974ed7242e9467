/*
 * Persists search timing records through the BaseDao<SearchPerformance> stored-procedure pattern.
 * All four procedure names are supplied, so insert, select, update and delete can each run through
 * the base class. The two Populate methods translate between the entity and the column and
 * parameter names those procedures use. The class adds no public queries of its own and carries
 * the CachingInterceptor attribute.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
	[Interceptor(typeof(CachingInterceptor))]
    public class SearchPerformanceDao : BaseDao<SearchPerformance>, ISearchPerformanceDao
    {
        #region BaseDao properties
        
        protected override string InsertStoredProcedureName
        {
            get { return "adminSearch_AddSearchPerformance"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminSearch_GetSearchPerformanceDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminSearch_UpdateSearchPerformance"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminSearch_DeleteSearchPerformance"; }
        }

        /// <summary>
        /// Runs after the base reader. Each column is looked up by name, so every procedure whose
        /// rows reach this method must return all nine columns.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, SearchPerformance entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.Timestamp = reader.GetDateTime("timestamp");
            entity.AllProductsQueryTime = reader.GetInt32("all_products_query_time");
            // The featured-products query time is read as nullable, so a row without a featured
            // query leaves it null. The all-products and total rendering times are required
            // integers.
            entity.FeaturedProductsQueryTime = reader.GetNullableInt32("featured_products_query_time");
            entity.AllProductsRequestTime = reader.GetInt32("all_products_request_time");
            // The featured-products request time is read as nullable in the same way as the
            // featured query time.
            entity.FeaturedProductsRequestTime = reader.GetNullableInt32("featured_products_request_time");
            entity.AllProductsQuery = reader.GetString("all_products_query");
            entity.FeaturedProductsQuery = reader.GetString("featured_products_query");
            entity.TotalRenderingTime = reader.GetInt32("total_rendering_time");
            entity.AdditionalParameters = reader.GetString("additional_parameters");
        }

        /// <summary>
        /// Each entity field maps to one @-prefixed parameter of the add or update procedure, in
        /// the same order as the columns read above, so a new field needs an entry in both methods.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, SearchPerformance entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "@timestamp", DbType.DateTime, entity.Timestamp);
            db.AddInParameter(command, "@allProductsQueryTime", DbType.Int32, entity.AllProductsQueryTime);
            db.AddInParameter(command, "@featuredProductsQueryTime", DbType.Int32, entity.FeaturedProductsQueryTime);
            db.AddInParameter(command, "@allProductsRequestTime", DbType.Int32, entity.AllProductsRequestTime);
            db.AddInParameter(command, "@featuredProductsRequestTime", DbType.Int32, entity.FeaturedProductsRequestTime);
            db.AddInParameter(command, "@allProductsQuery", DbType.String, entity.AllProductsQuery);
            db.AddInParameter(command, "@featuredProductsQuery", DbType.String, entity.FeaturedProductsQuery);
            db.AddInParameter(command, "@totalRenderingTime", DbType.Int32, entity.TotalRenderingTime);
            db.AddInParameter(command, "@additionalParameters", DbType.String, entity.AdditionalParameters);
        }
        
        #endregion

        #region Public methods


        #endregion
    }
}
