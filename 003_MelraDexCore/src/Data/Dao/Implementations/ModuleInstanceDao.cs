/*
 * Maps module instance rows to ModuleInstance objects and back. Each row carries a site id, an
 * optional page id, a module id, title, title link, pane, sort order, CSS class and an optional
 * parent instance id. The overridden name properties return the detail, insert, update and delete
 * procedures. Each list method runs its own procedure, filtered by site, page, parent, module name
 * or setting name and value, and maps every row into a new collection with the shared
 * PopulateEntityFromReader. Because every reader goes through that one mapping, each procedure
 * must return every column it reads. DeleteModuleInstanceListBySiteId is the only method here that
 * runs a non-query.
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
    public sealed class ModuleInstanceDao : BaseDao<ModuleInstance>, IModuleInstanceDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddModuleInstance"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetModuleInstanceDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateModuleInstance"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteModuleInstance"; }
        }

        /// <summary>
        /// page_id and parent_module_instance_id go through the nullable getters, so an instance
        /// with no page or no parent keeps null in PageId or ParentId. The other columns are read
        /// as required values.
        /// </summary>
        protected override void PopulateEntityFromReader(
            NullableDataReader reader, 
            ModuleInstance entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetInt32("site_id");
            entity.PageId = reader.GetNullableInt32("page_id");
            entity.ModuleId = reader.GetInt32("module_id");
            entity.Title = reader.GetString("title");
            entity.TitleLinkUrl = reader.GetString("title_link_url");
            entity.Pane = reader.GetString("pane");
            // sort_order is read through the 16-bit getter, while PopulateParametersFromEntity
            // sends it as DbType.Int32 on save.
            entity.SortOrder = reader.GetInt16("sort_order");
            entity.CustomCssClass = reader.GetString("custom_css_class");
            entity.ParentId = reader.GetNullableInt32("parent_module_instance_id");
        }

        /// <summary>
        /// This mirrors PopulateEntityFromReader column by column. PageId and ParentId are nullable
        /// and are passed to AddInParameter as they are, with no conversion.
        /// </summary>
        protected override void PopulateParametersFromEntity(
            Database db,
            DbCommand command,
            ModuleInstance entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "pageId", DbType.Int32, entity.PageId);
            db.AddInParameter(command, "moduleId", DbType.Int32, entity.ModuleId);
            db.AddInParameter(command, "title", DbType.String, entity.Title);
            db.AddInParameter(command, "titleLinkUrl", DbType.String, entity.TitleLinkUrl);
            db.AddInParameter(command, "pane", DbType.String, entity.Pane);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
            db.AddInParameter(command, "customCssClass", DbType.String, entity.CustomCssClass);
            db.AddInParameter(command, "parentModuleInstanceId", DbType.Int32, entity.ParentId);
        }

        /// <summary>
        /// Lists the instances of one page by page id alone, whereas GetModuleInstancesForPage also
        /// filters by site. Both return an empty collection when nothing matches.
        /// </summary>
        public ModuleInstanceCollection GetModuleInstancesByPageId(int pageId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetModuleInstanceByPageIdList");

            database.AddInParameter(command, "pageId", DbType.Int32, pageId);

            ModuleInstanceCollection moduleInstanceCollection = new ModuleInstanceCollection();

            // The reader is disposed by its using block even if mapping a row throws. In that case
            // the partly filled collection is dropped.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ModuleInstance moduleInstance = new ModuleInstance();
                    this.PopulateEntityFromReader(reader, moduleInstance);
                    moduleInstanceCollection.Add(moduleInstance);
                }
            }

            return moduleInstanceCollection;
        }

        /// <summary>
        /// Both site and page are required ints here, unlike the GetModuleInstances overload, which
        /// accepts a null page.
        /// </summary>
        public ModuleInstanceCollection GetModuleInstancesForPage(int siteId, int pageId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetModuleInstanceBySiteIdPageIdList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "pageId", DbType.Int32, pageId);

            ModuleInstanceCollection moduleInstanceCollection = new ModuleInstanceCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ModuleInstance moduleInstance = new ModuleInstance();
                    this.PopulateEntityFromReader(reader, moduleInstance);
                    moduleInstanceCollection.Add(moduleInstance);
                }
            }

            return moduleInstanceCollection;
        }

        /// <summary>
        /// Returns every instance the procedure yields for one site, each mapped the same way as
        /// the page-based lists.
        /// </summary>
        public ModuleInstanceCollection GetSiteModuleInstances(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminModule_GetModuleInstanceBySiteIdList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            ModuleInstanceCollection moduleInstanceCollection = new ModuleInstanceCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ModuleInstance moduleInstance = new ModuleInstance();
                    this.PopulateEntityFromReader(reader, moduleInstance);
                    moduleInstanceCollection.Add(moduleInstance);
                }
            }

            return moduleInstanceCollection;
        }

        /// <summary>
        /// Removes the instances of the given site in a single ExecuteNonQuery call. The affected
        /// row count is discarded, so a site with no instances completes the same way as one with
        /// many.
        /// </summary>
        public void DeleteModuleInstanceListBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteModuleInstanceBySiteIdList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Finds instances by module name within one site. These parameter names carry an '@'
        /// prefix that the other methods here leave out, and siteId is added before moduleName, the
        /// reverse of the signature order.
        /// </summary>
        public ModuleInstanceCollection GetModuleInstances(string moduleName, int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminModule_GetModuleInstanceByModuleNameList");

            database.AddInParameter(command, "@siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "@moduleName", DbType.String, moduleName);

            ModuleInstanceCollection moduleInstances = new ModuleInstanceCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ModuleInstance moduleInstance = new ModuleInstance();
                    this.PopulateEntityFromReader(reader, moduleInstance);
                    moduleInstances.Add(moduleInstance);
                }
            }

            return moduleInstances;
        }

        /// <summary>
        /// parentModuleInstanceId and pageId may both be null and are passed unchanged. For
        /// example, a call of (null, 5, null) sends a null parent, site 5 and a null page, and the
        /// procedure decides how those nulls match rows.
        /// </summary>
        public ModuleInstanceCollection GetModuleInstances(int? parentModuleInstanceId, int siteId, int? pageId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicModule_GetModuleInstanceByParentIdSiteIdPageIdList");

            database.AddInParameter(command, "parentModuleInstanceId", DbType.Int32, parentModuleInstanceId);
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "pageId", DbType.Int32, pageId);

            ModuleInstanceCollection moduleInstances = new ModuleInstanceCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ModuleInstance moduleInstance = new ModuleInstance();
                    this.PopulateEntityFromReader(reader, moduleInstance);
                    moduleInstances.Add(moduleInstance);
                }
            }

            return moduleInstances;
        }

        /// <summary>
        /// The parent id is required here, unlike the previous overload, so this cannot ask for
        /// instances without a parent.
        /// </summary>
        public ModuleInstanceCollection GetModuleInstancesByParentModuleInstanceId(int parentModuleInstanceId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminModule_GetModuleInstanceByParentId");

            database.AddInParameter(command, "parentModuleInstanceId", DbType.Int32, parentModuleInstanceId);

            ModuleInstanceCollection moduleInstances = new ModuleInstanceCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ModuleInstance moduleInstance = new ModuleInstance();
                    this.PopulateEntityFromReader(reader, moduleInstance);
                    moduleInstances.Add(moduleInstance);
                }
            }

            return moduleInstances;
        }

        /// <summary>
        /// Takes only a page id and maps every returned row without checks, so any narrowing beyond
        /// the page happens inside the procedure.
        /// </summary>
        public ModuleInstanceCollection GetModuleInstanceByPageIdParentModuleIdNull(int pageId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetModuleInstanceByPageIdParentModuleInstanceNull");

            database.AddInParameter(command, "pageId", DbType.Int32, pageId);

            ModuleInstanceCollection moduleInstanceCollection = new ModuleInstanceCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ModuleInstance moduleInstance = new ModuleInstance();
                    this.PopulateEntityFromReader(reader, moduleInstance);
                    moduleInstanceCollection.Add(moduleInstance);
                }
            }

            return moduleInstanceCollection;
        }


        /// <summary>
        /// Runs a procedure keyed by a setting name and value but maps each row as a
        /// ModuleInstance. That procedure must therefore return all the instance columns that
        /// PopulateEntityFromReader reads.
        /// </summary>
        public ModuleInstanceCollection GetModuleInstancesBySettingNameAndValue(string name, string value)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetModuleSettingsByModuleNameAndValue");

            database.AddInParameter(command, "name", DbType.String, name);
            database.AddInParameter(command, "value", DbType.String, value);

            ModuleInstanceCollection moduleInstances = new ModuleInstanceCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ModuleInstance moduleInstance = new ModuleInstance();
                    this.PopulateEntityFromReader(reader, moduleInstance);
                    moduleInstances.Add(moduleInstance);
                }
            }

            return moduleInstances;
        }
    }
}
