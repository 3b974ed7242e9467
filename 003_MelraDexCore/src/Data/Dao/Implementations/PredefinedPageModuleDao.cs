/*
 * Reads and writes the links between a predefined page and its modules through stored procedures,
 * using PredefinedPageModule entities that carry the page id and the module id. BaseDao drives the
 * inherited single-record operations with the procedure names and Populate overrides given here.
 * GetDefaultModules lists all links for one page, using the same row mapping as those operations.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class PredefinedPageModuleDao : BaseDao<PredefinedPageModule>, IPredefinedPageModuleDao
    {
        /// <summary>
        /// Procedure names for the inherited add, detail, update and delete of a single page-module
        /// link.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddPredefinedPageModule"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetPredefinedPageModuleDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdatePredefinedPageModule"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeletePredefinedPageModule"; }
        }

        /// <summary>
        /// Base fields are mapped first, then the two id columns, both read as Int32.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PredefinedPageModule entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.PredefinedPageId = reader.GetInt32("predefined_page_id");
            entity.ModuleId = reader.GetInt32("module_id");
        }

        /// <summary>
        /// The predefinedPageId and moduleId parameters are appended after the base parameters;
        /// their names must match the add and update procedures.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PredefinedPageModule entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "predefinedPageId", DbType.Int32, entity.PredefinedPageId);
            db.AddInParameter(command, "moduleId", DbType.Int32, entity.ModuleId);
        }

        /// <summary>
        /// pageId is sent as predefinedPageId. The result has one entity per link row and is empty,
        /// not null, when the page has none. Example: a page linked to modules 3 and 8 yields two
        /// entities whose ModuleId values are 3 and 8.
        /// </summary>
        public PredefinedPageModuleCollection GetDefaultModules(int pageId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminPlatform_GetPredefinedPageModuleByPageIdList");

            db.AddInParameter(dbCommand, "predefinedPageId", DbType.Int32, pageId);

            PredefinedPageModuleCollection predefinedPageModules = new PredefinedPageModuleCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    PredefinedPageModule predefinedPageModule = new PredefinedPageModule();
                    PopulateEntityFromReader(reader, predefinedPageModule);
                    predefinedPageModules.Add(predefinedPageModule);
                }
            }
            return predefinedPageModules;
        }
    }
}
