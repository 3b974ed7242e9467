/*
 * Maps Website entities to contact stored procedures: procedure-name overrides serve BaseDao's
 * insert, select, update and delete, and the Populate overrides map contact_type_id, website and
 * url. Three methods list a contact's websites, delete websites, or choose one website for a
 * contact and a location. Rows are read through NullableDataReader with the same
 * PopulateEntityFromReader, so every procedure used must return those columns.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{

    public sealed class WebsiteDao : BaseDao<Website>, IWebsiteDao
    {

        #region BaseDao Overrides

        protected override string InsertStoredProcedureName
        {
            get { return "adminContact_AddWebsite"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicContact_GetWebsiteDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminContact_UpdateWebsite"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminContact_DeleteWebsite"; }
        }

        #endregion

        #region Protected Methods

        protected override void PopulateEntityFromReader(NullableDataReader reader, Website entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ContactType = (ContactType)reader.GetInt32("contact_type_id");
            entity.UrlDisplayName = reader.GetString("website");
            // url is read as a nullable int into UrlId, so a row without one leaves UrlId null,
            // while the website column supplies the display text.
            entity.UrlId = reader.GetNullableInt32("url");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Website entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "contactTypeId", DbType.Int32, entity.ContactType);
            db.AddInParameter(command, "website", DbType.String, entity.UrlDisplayName);
            // UrlId goes into the url parameter as Int32 and the contact type enum as Int32,
            // alongside the display text.
            db.AddInParameter(command, "url", DbType.Int32, entity.UrlId);
        }

        #endregion

        #region IWebsiteDao Implementation

        /// <summary>
        /// Every website row of the contact is collected; a contact with none gives an empty
        /// collection.
        /// </summary>
        public WebsiteCollection GetWebsiteCollection(int contactId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicContact_GetWebsiteByContactIdList");
            db.AddInParameter(command, "contactId", DbType.Int32, contactId);

            var collection = new WebsiteCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new Website();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// No parameters are sent, so which rows are removed is decided entirely by the procedure;
        /// the row count is discarded.
        /// </summary>
        public void DeleteWebsites()
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminContact_DeleteWebsitesList");
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the best available website for a given contact and geolocation
        /// </summary>
        /// <param name="contactId">Contact ID</param>
        /// <param name="location">Geo-Location</param>
        /// <returns>Website</returns>
        public Website GetWebsite(int contactId, GeoLocation location)
        {
            // The four 64-bit flags are read straight from location, so a null location throws
            // before any database call; the first row returned is mapped, or null when there is
            // none.
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicContact_GetWebsiteByContactIdLocationDetail");
            db.AddInParameter(command, "contactId", DbType.Int32, contactId);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);

            Website entity = null;
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    entity = new Website();
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }

        #endregion
    }
}
