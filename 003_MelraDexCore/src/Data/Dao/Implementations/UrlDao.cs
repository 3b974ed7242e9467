/*
 * Reads and writes Url records through stored procedures: the four procedure-name overrides and
 * the two population overrides plug into the inherited BaseDao operations, and the extra lookup
 * methods below reuse the same PopulateEntityFromReader so every Url is filled identically. Each
 * lookup opens a Database from the default factory, builds a stored-procedure command and reads
 * rows through a NullableDataReader that is disposed when reading ends. Single-row lookups return
 * null when nothing comes back, and the list lookup returns an empty UrlCollection.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Dao for Url Entity
    /// </summary>
    public sealed class UrlDao : BaseDao<Url>, IUrlDao
    {
        /// <summary>
        /// Returns the stored procedure name for the insert
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddUrl"; }
        }

        /// <summary>
        /// Returns the stored procedure name for the Select
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetUrlDetail"; }
        }

        /// <summary>
        /// Returns the stored procedure name for the update
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateUrl"; }
        }

        /// <summary>
        /// Returns the stored procedure name for the delete
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteUrl"; }
        }

        /// <summary>
        /// Populates the Entity from the reader
        /// </summary>
        /// <param name="reader">Data source</param>
        /// <param name="entity">Entity to be populated</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Url entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.UrlName = reader.GetString("url_name");
            entity.UrlText = reader.GetString("url");
            // The integer column is cast straight to UrlType; an integer with no matching enum
            // member still casts without error and simply holds that number.
            entity.UrlTypeId = (UrlType) reader.GetInt32("url_type_id");
            entity.NewWindow = reader.GetBoolean("new_window");
        }

        /// <summary>
        /// Populates the Parameter from the entity
        /// </summary>
        /// <param name="db">Database Instance</param>
        /// <param name="command">Command</param>
        /// <param name="entity">Entity to be populated</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Url entity)
        {
            // The base version runs first, then the Url-specific inputs are appended; the names
            // here are camelCase while the reader columns above are snake_case, so the two methods
            // have to be kept in step by hand.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "urlName", DbType.String, entity.UrlName);
            db.AddInParameter(command, "urlText", DbType.String, entity.UrlText);
            // The UrlType enum is sent under DbType.Int32, the counterpart of the integer cast
            // used when reading url_type_id.
            db.AddInParameter(command, "urlTypeId", DbType.Int32, entity.UrlTypeId);
            db.AddInParameter(command, "newWindow", DbType.Boolean, entity.NewWindow);
        }

        /// <summary>
        /// The text is bound to the urlText parameter, and the method returns the first row or null
        /// when the procedure yields none.
        /// </summary>
        public Url GetUrlByUrlName(string urlText)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_getUrlByUrlName");

            database.AddInParameter(command, "urlText", DbType.String, urlText);

            Url entity = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // An if rather than a loop is used, so only the first row is mapped and any
                // further rows are ignored.
                if (reader.Read())
                {
                    entity = new Url();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// No parameters are sent, so which rows are removed is decided entirely by the procedure.
        /// </summary>
        public void DeleteUrlList()
        {
            //Initialization
            Database database = DatabaseFactory.CreateDatabase();

            var command = database.GetStoredProcCommand("adminPlatform_DeleteUrlList");

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// The ids go to the procedure as one string, and any splitting of it happens in the
        /// database; no rows gives an empty collection.
        /// </summary>
        public UrlCollection GetUrls(string urlIds)
        {
            //Initialization
            Database database = DatabaseFactory.CreateDatabase();

            var command = database.GetStoredProcCommand("publicPlatform_GetUrlByUrlIdsList");

            database.AddInParameter(command, "urlIds", DbType.String, urlIds);

            //Get collection
            UrlCollection collection = new UrlCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new Url();
                    this.PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// The location is dereferenced directly, so a null GeoLocation throws a
        /// NullReferenceException before any database call is made.
        /// </summary>
        public Url GetProductUrl(int productId, GeoLocation location)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetUrlByProductIdLocationDetail");

            database.AddInParameter(command, "productId", DbType.Int32, productId);
            // The four country flags are passed as separate 64-bit values in order 1 to 4, leaving
            // the procedure to match them against the product.
            database.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            database.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            database.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            database.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);

            Url url = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // Only the first row becomes the result; with no match the method returns null.
                if (reader.Read())
                {
                    url = new Url();
                    PopulateEntityFromReader(reader, url);
                }
            }

            return url;
        }
    }
}
