using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// This class is responsible for performing Database Operations related to the FixedUrlSetting entity.  
    /// </summary>
	[Interceptor(typeof(Caching.CachingInterceptor))]
    public sealed class FixedUrlSettingDao : BaseDao<FixedUrlSetting>, IFixedUrlSettingDao
    {
        /// <summary>
        /// Gets the name of the insert stored procedure.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminPlatform_AddFixedUrlSetting";
            }
        }
        /// <summary>
        /// Gets the name of the select stored procedure.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicPlatform_GetFixedUrlSettingDetail";
            }
        }
        /// <summary>
        /// Gets the name of the update stored procedure.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminPlatform_UpdateFixedUrlSetting";
            }
        }
        /// <summary>
        /// Gets the name of the delete stored procedure.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminPlatform_DeleteFixedUrlSetting";
            }
        }
        /// <summary>
        /// Populates a <see cref="FixedUrlSetting"/> entity from a <see cref="NullableDataReader"/>.
        /// </summary>
        /// <param name="reader">The source <see cref="NullableDataReader"/> to populate from.</param>
        /// <param name="entity">The target <see cref="FixedUrlSetting"/> to be populated.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, FixedUrlSetting entity)
        {
            // The base populates the shared columns first; skipping that call would leave the
            // inherited fields unset.
            base.PopulateEntityFromReader(reader, entity); // important to call the base-class implementation
            // populate all entity's properties from reader
            entity.FixedUrlId = reader.GetInt32("fixed_url_id");
            // Column names here must match the result set of every procedure whose rows pass
            // through this method.
            entity.FixedUrlSettingValue = reader.GetString("fixed_url_setting_value");
            entity.FixedUrlSettingKey = reader.GetString("fixed_url_setting_key");
            entity.SiteId = reader.GetInt32("site_id");
        }

        /// <summary>
        /// Populates a <see cref="DbCommand"/> parameter's list based on the specified <see cref="Database"/>
        /// </summary>
        /// <param name="db"><see cref="Database"/> that contains the list of <see cref="Parameter"/>.</param>
        /// <param name="command"><see cref="DbCommand"/> where <see cref="Parameter"/> is to be added.</param>
        /// <param name="entity"><see cref="FixedUrlSetting"/> that provides the data for <see cref="Parameter"/>.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, FixedUrlSetting entity)
        {
            // Base parameters go first so that the shared fields reach insert, update and delete
            // as well as the fields below.
            base.PopulateParametersFromEntity(db, command, entity); // important to call the base-class implementation
            // populate command's parameters from entity
            db.AddInParameter(command, "fixedUrlId", DbType.Int32, entity.FixedUrlId);
            db.AddInParameter(command, "fixedUrlSettingKey", DbType.String, entity.FixedUrlSettingKey);
            db.AddInParameter(command, "fixedUrlSettingValue", DbType.String, entity.FixedUrlSettingValue);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
        }
        /// <summary>
        /// Gets the fixed URL setting list based on the fixedUrlId.
        /// </summary>
        /// <param name="fixedUrlId">The fixed URL id.</param>
        /// <returns>A list of <see cref="FixedUrlSetting"/> objects.</returns>
        public FixedUrlSettingCollection GetFixedUrlSettingsByFixedUrlId(int fixedUrlId)
        {
            
            // A new Database is resolved from the default configured connection on each call;
            // nothing here is held between calls.
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetFixedUrlSettingsByFixedUrlIdList");
            db.AddInParameter(dbCommand, "fixedUrlId", DbType.Int32, fixedUrlId);
            FixedUrlSettingCollection fixedUrlSettingCollection = new FixedUrlSettingCollection();
            // Closing the wrapping reader is what closes the underlying data reader and its
            // connection, so the using block must surround the whole read loop.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // A fresh entity per row is required; reusing one instance would leave every
                    // collection entry pointing at the last row.
                    FixedUrlSetting fixedUrlSetting = new FixedUrlSetting();
                    this.PopulateEntityFromReader(reader, fixedUrlSetting);
                    fixedUrlSettingCollection.Add(fixedUrlSetting);
                }
            }
            // An id with no settings returns an empty collection, never null.
            return fixedUrlSettingCollection;
        }
        /// <summary>
        /// GetFixedUrlSettingByFixedUrlIdAndSettingKey
        /// </summary>
        public FixedUrlSetting GetFixedUrlSettingByFixedUrlIdAndSettingKey(int fixedUrlId, string settingKey, int siteId)
        {
            // The lookup is narrowed by fixed URL, key and site together, so the same key can hold
            // different values per site.
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetFixedUrlSettingByFixedUrlIdAndSettingKey");
            db.AddInParameter(dbCommand, "fixedUrlId", DbType.Int32, fixedUrlId);
            db.AddInParameter(dbCommand, "settingKey", DbType.String, settingKey);
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            // Stays null when no row matches, so callers must check for null before use.
            FixedUrlSetting fixedUrlSetting = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                // If the procedure returns several rows, each overwrites the previous one and only
                // the last row is kept.
                while (reader.Read())
                {
                    fixedUrlSetting = new FixedUrlSetting();
                    this.PopulateEntityFromReader(reader, fixedUrlSetting);
                }
            }
            return fixedUrlSetting;
        }
        /// <summary>
        /// Deletes the fixed url settings.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteFixedUrlSettings(int siteId)
        {
            Database db = (Database)DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminPlatform_DeleteFixedUrlSettingBySiteIdList");
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            // Removes every fixed URL setting of the site in one call; there is no return value to
            // tell whether any row was affected.
            db.ExecuteNonQuery(dbCommand);
        }
    }
}
