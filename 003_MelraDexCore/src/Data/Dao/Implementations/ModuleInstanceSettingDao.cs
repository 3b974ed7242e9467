/*
 * Stores name/value settings that belong to a module instance. The name properties return the
 * procedures that insert, update, read and delete a single setting. The two mapping overrides
 * carry the instance id, name and value in both directions. GetModuleInstanceSettingsList loads
 * all settings of one instance, and the two delete methods clear settings in bulk, one by site and
 * one by instance, without reading them first.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using System.Data.Common;
using MelraDex.Core.Caching;
using MelraDex.Core.Interception;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class ModuleInstanceSettingDao : BaseDao<ModuleInstanceSetting>, IModuleInstanceSettingDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddModuleInstanceSetting"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateModuleInstanceSetting"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetModuleInstanceSettingDetail"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteModuleInstanceSetting"; }
        }

        protected override void PopulateEntityFromReader(
            NullableDataReader reader, 
            ModuleInstanceSetting entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            // The column is spelled "Module_instance_id", and the parameters "ModuleInstanceId",
            // "Name" and "Value" start with an upper-case letter, unlike the names in the other
            // mappings. Any change to these spellings must match the procedures.
            entity.ModuleInstanceId = reader.GetInt32("Module_instance_id");
            entity.Name = reader.GetString("name");
            entity.Value = reader.GetString("value");
        }

        protected override void PopulateParametersFromEntity(
            Database db,
            DbCommand command,
            ModuleInstanceSetting entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "ModuleInstanceId", DbType.Int32, entity.ModuleInstanceId);
            db.AddInParameter(command, "Name", DbType.String, entity.Name);
            db.AddInParameter(command, "Value", DbType.String, entity.Value);
        }

        /// <summary>
        /// The instance id is sent under the parameter name "id". An instance with no settings
        /// yields an empty collection, not null.
        /// </summary>
        public ModuleInstanceSettingsCollection GetModuleInstanceSettingsList(int moduleInstanceId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetModuleInstanceSettingList");

            database.AddInParameter(command, "id", DbType.Int32, moduleInstanceId);

            ModuleInstanceSettingsCollection moduleInstanceSettings = new ModuleInstanceSettingsCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ModuleInstanceSetting moduleInstanceSetting = new ModuleInstanceSetting();
                    this.PopulateEntityFromReader(reader, moduleInstanceSetting);
                    moduleInstanceSettings.Add(moduleInstanceSetting);
                }
            }

            return moduleInstanceSettings;
        }

        /// <summary>
        /// Removes every setting under the given site in one call, without first loading the
        /// instances or settings involved.
        /// </summary>
        public void DeleteModuleInstanceSettingListBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteModuleInstanceSettingBySiteIdList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Clears all settings of one instance. The row count from ExecuteNonQuery is discarded, so
        /// an instance with no settings is not told apart from one whose settings were removed.
        /// </summary>
        public void DeleteModuleInstanceSettingListByModuleInstanceId(int moduleInstanceId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminModule_DeleteModuleInstanceSettingByModuleInstanceIdList");

            database.AddInParameter(command, "moduleInstanceId", DbType.Int32, moduleInstanceId);

            database.ExecuteNonQuery(command);
        }
    }
}
