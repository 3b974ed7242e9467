using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Caching;
using MelraDex.Core.Interception;


namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Calls through this class pass the caching interceptor, so read results may come from cache
    /// and a change made outside these methods may not show until that cache is cleared.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public class VanityUrlDao : BaseDao<VanityUrl>, IVanityUrlDao
    {
        #region BaseDao Implementation

        /// <summary>
        /// Gets the Delete stored procedure name. Every derived class should implement this method
        /// returning the stored procedure name used for the Delete operation.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminVanityUrl_DeleteVanityUrl"; }
        }

        /// <summary>
        /// Gets the Insert stored procedure name. Every derived class should implement this method
        /// returning the stored procedure name used for the Insert operation.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminVanityUrl_AddVanityUrl"; }
        }

        /// <summary>
        /// Gets the Update stored procedure name. Every derived class should implement this method
        /// returning the stored procedure name used for the Update operation.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminVanityUrl_UpdateVanityUrl"; }
        }

        /// <summary>
        /// Gets the Select stored procedure name. Every derived class should implement this method
        /// returning the stored procedure name used for the Select operation.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "adminVanityUrl_GetVanityUrlDetail"; }
        }

        /// <summary>
        /// Every derived class should implement this section filling the entity with the information 
        /// read using the provided reader.
        /// </summary>
        /// <param name="reader">Datareader used to populate the entity.</param>
        /// <param name="entity">Entity type supported in the data access.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, VanityUrl entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            // site_id is read as non-nullable, unlike role assignments, so every redirect belongs
            // to exactly one site.
            entity.SiteId = reader.GetInt32("site_id");
            entity.ShortUrl = reader.GetString("short_url");
            entity.RedirectUrl = reader.GetString("redirect_url"); 
        }

        /// <summary>
        /// Every derived class should implement this section populating the IDbCommand adding the parameters
        /// taking data from the entity.
        /// </summary>
        /// <param name="db">Database object used to create command parameters.</param>
        /// <param name="command">Command where parameters will be added.</param>
        /// <param name="entity">Entity used as a data provider for the command parameters.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, VanityUrl entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "shortUrl", DbType.String, entity.ShortUrl);
            db.AddInParameter(command, "redirectUrl", DbType.String, entity.RedirectUrl); 
        }
        #endregion

        #region IVanityUrlDao implementation

        /// <summary>
        /// Deletes the VanityUrl by SiteId
        /// </summary>
        /// <param name="siteId">Integer id of the site to delete the redirects for.</param>
        public void DeleteVanityUrlBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminVanityUrl_DeleteVanityUrlBySiteId");

            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(dbCommand);
        }
        
        /// <summary>
        /// Gets the vanity url entity by the vanity url site id and the short url
        /// </summary>
        public VanityUrl GetVanityUrlBySiteIdAndShortUrl(int siteId, string shortUrl)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminVanityUrl_GetVanityUrlBySiteIdAndShortUrl");

            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "shortUrl", DbType.String, shortUrl);

            VanityUrl result = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                // Only the first row is read; if more than one row matched the site and short
                // address, the rest are ignored. No match returns null rather than an empty
                // entity.
                if (reader.Read())
                {
                    result = new VanityUrl();
                    PopulateEntityFromReader(reader, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the vanity url collection by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        public VanityUrlCollection GetVanityUrlsBySiteIdList(int siteId, int startIndex, int endIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminVanityUrl_GetVanityUrlsBySiteIdList");

            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            // startIndex and endIndex bound the page; whether they are inclusive and zero- or
            // one-based is set by the procedure.
            database.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            // The output parameter carries the count of all matching rows, not just this page, so
            // callers can compute the number of pages.
            database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 0);

            VanityUrlCollection vanityUrlCollection = new VanityUrlCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    VanityUrl vanityUrl = new VanityUrl();
                    PopulateEntityFromReader(reader, vanityUrl);
                    vanityUrlCollection.Add(vanityUrl);
                }
            }

            // Output parameter values are only available once the reader is closed, so this read
            // must stay after the using block; moving it inside would give no value.
            vanityUrlCollection.TotalCount = (int)database.GetParameterValue(dbCommand, "totalCount");

            return vanityUrlCollection;
        }

        /// <summary>
        /// Gets the vanity url information collection which includes the number of views for the site id that is passed in.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        public VanityInformationCollection GetVanityInformationBySiteIdList(int siteId, int startIndex, int endIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminVanityUrl_GetVanityInformationBySiteIdList");

            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 0);

            VanityInformationCollection vanityInformationCollection = new VanityInformationCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    VanityUrl vanityUrl = new VanityUrl();
                    VanityInformation vanityInformation = new VanityInformation();
                    
                    PopulateEntityFromReader(reader, vanityUrl);
                    vanityInformation.VanityUrl = vanityUrl;
                    // The views column comes from the same row as the redirect fields, so each
                    // entry pairs a redirect with its view count.
                    vanityInformation.TotalViews = reader.GetInt32("views");
                    
                    vanityInformationCollection.Add(vanityInformation);
                }
            }

            // As above, the total is read only after the reader has been disposed, since SQL
            // Server sends output parameters after the result set.
            vanityInformationCollection.TotalCount = (int)database.GetParameterValue(dbCommand, "totalCount");
            
            return vanityInformationCollection;
        }

        #endregion
    }
}
