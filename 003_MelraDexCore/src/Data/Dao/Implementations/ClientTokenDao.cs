/*
 * Maps client token rows to ClientToken entities and back, and gives BaseDao the stored procedure
 * names and the column and parameter mapping for its single-row operations. The extra lookups each
 * create their own Database from DatabaseFactory, build a stored procedure command, add parameters
 * by name, read rows through a NullableDataReader and fill entities with the same
 * PopulateEntityFromReader override. A column rename on the read side therefore needs changing in
 * that one override only. No state is kept between calls.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ClientTokenDao : BaseDao<ClientToken>, IClientTokenDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddClientToken"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminPlatform_GetClientTokenDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateClientToken"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteClientToken"; }
        }

        /// <summary>
        /// Populates an entity object from a data reader
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ClientToken entity)
        {
            // Runs the BaseDao mapping first, then reads the five columns specific to client
            // tokens by name. Every result set passed here, including those from the paging and
            // lookup methods below, must contain name, email, token, site_id and site_logo.
            base.PopulateEntityFromReader(reader, entity);
            entity.Name = reader.GetString("name");
            entity.Email = reader.GetString("email");
            entity.Token = reader.GetString("token");
            entity.SiteId = reader.GetInt32("site_id");
            entity.SiteLogo = reader.GetBoolean("site_logo");
        }

        /// <summary>
        /// Populates the SQL command parameters from entity object
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ClientToken entity)
        {
            // These parameter names are written with the @ prefix, unlike the ones in the methods
            // below; a renamed procedure parameter must be renamed here to match.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "@name", DbType.String, entity.Name);
            db.AddInParameter(command, "@email", DbType.String, entity.Email);
            db.AddInParameter(command, "@token", DbType.String, entity.Token);
            db.AddInParameter(command, "@siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "@siteLogo", DbType.Boolean, entity.SiteLogo);
        }

        /// <summary>
        /// Returns one page of a site's tokens together with a total count. startIndex and endIndex
        /// are passed unchanged to the procedure, which decides which rows they select. The
        /// collection holds whatever rows come back and may be empty.
        /// </summary>
        public ClientTokenCollection GetClientTokensBySiteIdWithPaging(int siteId, int startIndex, int endIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetClientTokenBySiteIdWithPaging");
            
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            // The size 4 is the byte width of a 32-bit integer. The procedure sets this value, and
            // it is copied to collection.TotalCount once the reader is done.
            database.AddOutParameter(command, "totalCount", System.Data.DbType.Int32, 4);  

            ClientTokenCollection collection = new ClientTokenCollection();
            
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ClientToken entity = new ClientToken();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            // This is read only after the using block has closed the reader, because ADO.NET fills
            // output parameter values only once the reader is closed. The cast unboxes the value
            // to int?, and a null reference gives null.
            collection.TotalCount = (int?)(database.GetParameterValue(command, "totalCount"));
            return collection;
        }

        /// <summary>
        /// Looks up a token within a site and returns null when the procedure returns no rows. If
        /// several rows come back, each pass of the loop replaces the entity, so the last row is
        /// returned.
        /// </summary>
        public ClientToken AuthenticateAccess(string token, int siteId)
        {
            ClientToken entity = null;

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetClientTokenByTokenSiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "token", DbType.String, token);

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {

                while (reader.Read())
                {
                    entity = new ClientToken();
                    PopulateEntityFromReader(reader, entity);
                }

            }

            return entity;
        }

        /// <summary>
        /// Runs the same procedure with the same parameters as AuthenticateAccess and returns the
        /// same result: null for no row, otherwise the last row read.
        /// </summary>
        public ClientToken GetClientTokenByTokenAndSiteId(string token, int siteId)
        {
            ClientToken entity = null;

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetClientTokenByTokenSiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "token", DbType.String, token);

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    entity = new ClientToken();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Looks a token up by the tokenName parameter alone, without a site id. As in the other
        /// lookups, no row gives null, and with several rows the last one wins.
        /// </summary>
        public ClientToken GetClientTokenByTokenName(string tokenName)
        {
            ClientToken entity = null;

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetClientTokenByTokenName");
            database.AddInParameter(command, "tokenName", DbType.String, tokenName);

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    entity = new ClientToken();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }
    }
}
