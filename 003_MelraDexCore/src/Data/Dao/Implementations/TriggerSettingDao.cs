/*
 * Maps trigger settings, which are string name/value pairs attached to a trigger, between
 * TriggerSetting entities and stored procedures. The overrides supply BaseDao with procedure names
 * and the mapping in both directions. GetTriggerSettings reads all settings for one trigger
 * through that mapping, and DeleteTriggerSettingList clears settings by site.
 */
using MelraDex.Core.Data.Collections.SettingCollections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities.Settings;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class TriggerSettingDao : BaseDao<TriggerSetting>, ITriggerSettingDao
    {
        #region Base Dao Overrides
        protected override string InsertStoredProcedureName { get { return "adminScheduler_AddTriggerSetting"; } }

        protected override string UpdateStoredProcedureName { get { return "adminScheduler_UpdateTriggerSetting"; } }

        protected override string DeleteStoredProcedureName { get { return "adminScheduler_DeleteTriggerSetting"; } }

        protected override string SelectStoredProcedureName { get { return "adminScheduler_GetTriggerSettingDetail"; } }
        
        /// <summary>
        /// Reads the trigger key and the name/value pair after the base columns; values stay
        /// strings and are not parsed here.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, TriggerSetting entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.TriggerId    = reader.GetInt32("trigger_id");
            entity.SettingName  = reader.GetString("setting_name");
            entity.SettingValue = reader.GetString("setting_value");
        }
        /// <summary>
        /// The base parameters go first; triggerId, settingName and settingValue must match the
        /// parameter names the procedures declare.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db,
                                                             DbCommand command,
                                                             TriggerSetting entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "triggerId", DbType.Int32, entity.TriggerId);
            db.AddInParameter(command, "settingName", DbType.String, entity.SettingName);
            db.AddInParameter(command, "settingValue", DbType.String, entity.SettingValue);
        }
        #endregion

        #region Concrete methods
        /// <summary>
        /// Creates one entity per row and returns an empty collection when the trigger has no
        /// settings. The using block disposes the reader on normal exit and on exceptions alike.
        /// </summary>
        public TriggerSettingCollection GetTriggerSettings(int triggerId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_GetTriggerSettingByTriggerIdList");
            db.AddInParameter(cmd, "triggerId", DbType.Int32, triggerId);
            var settingsCollection = new TriggerSettingCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    var setting = new TriggerSetting();
                    PopulateEntityFromReader(reader, setting);
                    settingsCollection.Add(setting);
                }
            }
            return settingsCollection;
        }

        /// <summary>
        /// Keyed by site id rather than trigger id; the procedure runs without any result being
        /// read.
        /// </summary>
        public void DeleteTriggerSettingList(int siteId)
        {
            var db  = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_DeleteTriggerSettingBySiteIdList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(cmd);
        }
        #endregion Concrete methods
    }
}
