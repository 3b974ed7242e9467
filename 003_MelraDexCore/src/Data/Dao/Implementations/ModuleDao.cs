/*
 * Loads and saves module records through fixed stored procedures on the default database that
 * DatabaseFactory.CreateDatabase() returns. The four overridden name properties return the insert,
 * detail, update and delete procedure names declared on BaseDao<Module>. The list and lookup
 * methods build their own commands instead. Each of them runs its procedure and maps every row
 * through PopulateEntityFromReader, so the column-to-property mapping lives in one place.
 * PopulateParametersFromEntity does the same mapping in the other direction. Each read method
 * creates its own Database and disposes its reader before returning.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Caching;
using MelraDex.Core.Interception;
using MelraDex.Core.Data.Entities;
using System.Data.Common;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class ModuleDao : BaseDao<Module>, IModuleDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddModule"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetModuleDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateModule"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteModule"; }
        }

        /// <summary>
        /// Returns one new Module for each row of adminPlatform_GetModuleList, in the order the
        /// procedure yields them. An empty result gives an empty collection, not null.
        /// </summary>
        public ModuleCollection GetAllModules()
        {
            ModuleCollection moduleCollection = new ModuleCollection();

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetModuleList");

            // The using block disposes the reader wrapper when the loop ends, and also when a
            // mapping call throws partway through. Rows already mapped are then lost with the
            // collection.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Module module = new Module();
                    this.PopulateEntityFromReader(reader, module);
                    moduleCollection.Add(module);
                }
            }

            return moduleCollection;
        }

        /// <summary>
        /// The base mapping runs first, so the fields it sets are filled before the three module
        /// columns. A new column must be added both here and in PopulateParametersFromEntity, or it
        /// will not round-trip.
        /// </summary>
        protected override void PopulateEntityFromReader(
            NullableDataReader reader,
            Module entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.Name = reader.GetString("module_name");
            entity.ControlName = reader.GetString("usercontrol_name");
            entity.IsContainer = reader.GetBoolean("is_container");
        }

        protected override void PopulateParametersFromEntity(
            Database db,
            DbCommand command,
            Module entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "moduleName", DbType.String, entity.Name);
            db.AddInParameter(command, "usercontrolName", DbType.String, entity.ControlName);
            db.AddInParameter(command, "isContainer", DbType.Boolean, entity.IsContainer);
        }

        /// <summary>
        /// Looks up one module by its user control name. Only the first row is mapped, and null
        /// comes back when the procedure yields no row, so callers must check for null.
        /// </summary>
        public Module GetModule(string userControlName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminModule_GetModuleByControlNameDetail");
            database.AddInParameter(command, "controlName", DbType.String, userControlName);

            Module module = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    module = new Module();

                    this.PopulateEntityFromReader(reader, module);
                }
            }

            return module;
        }

        /// <summary>
        /// Uses the same row-by-row mapping as GetAllModules, filtered by the predefined page id,
        /// which is sent as an Int32 parameter.
        /// </summary>
        public ModuleCollection GetModulesForPredefinedPage(int predefinedPageId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetModuleForPredefinedPageList");

            database.AddInParameter(command, "predefinedPageId", DbType.Int32, predefinedPageId);

            ModuleCollection moduleCollection = new ModuleCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Module module = new Module();
                    this.PopulateEntityFromReader(reader, module);
                    moduleCollection.Add(module);
                }
            }

            return moduleCollection;
        }
    }
}
