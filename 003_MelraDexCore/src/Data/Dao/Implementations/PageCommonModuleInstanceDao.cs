/*
 * Maps the links between pages and module instances; each row holds a page id, a module instance
 * id, a sort order and a deleted flag. The procedure names let the inherited BaseDao insert,
 * select, update and delete work on single rows. The two Populate overrides translate between
 * these columns and the command parameters. The added methods read every link for a page, or the
 * one link for a page and module instance pair, and delete links in bulk by site, by module
 * instance or by page. Each method opens the configured default Database and runs one stored
 * procedure; for reads, it disposes its reader before returning.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Data access object for page common module instance table.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public class PageCommonModuleInstanceDao : BaseDao<PageCommonModuleInstance>, IPageCommonModuleInstanceDao, IDao<PageCommonModuleInstance>
    {
        #region Constants

        /// <summary>
        /// Insert, update and delete use adminPlatform procedures, while single selects use a
        /// publicPlatform procedure; renaming a procedure in the database means changing the
        /// matching string here.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminPlatform_AddPageCommonModuleInstance";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicPlatform_GetPageCommonModuleInstanceDetail";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminPlatform_UpdatePageCommonModuleInstance";
            }
        }

        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminPlatform_DeletePageCommonModuleInstance";
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// After the base mapping, copies page_id, module_instance_id, sort_order and deleted. No
        /// rows are filtered on the deleted flag here, so any such filtering is left to the
        /// procedure or the caller.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PageCommonModuleInstance entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.PageId = reader.GetInt32("page_id");
            entity.ModuleInstanceId = reader.GetInt32("module_instance_id");
            entity.SortOrder = reader.GetInt32("sort_order");
            entity.Deleted = reader.GetBoolean("deleted");
        }

        /// <summary>
        /// The four camelCase parameter names must match those declared by the add and update
        /// procedures.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PageCommonModuleInstance entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "pageId", DbType.Int32, entity.PageId);
            db.AddInParameter(command, "moduleInstanceId", DbType.Int32, entity.ModuleInstanceId);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
            db.AddInParameter(command, "deleted", DbType.Boolean, entity.Deleted);
        }

        /// <summary>
        /// Removes, in one call, the links the procedure ties to siteId; unlike the other deletes
        /// here, it is keyed by site rather than by page or module instance.
        /// </summary>
        public void DeletePageCommonModuleInstanceList(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeletePageCommonModuleInstanceBySiteIdList");
            database.AddInParameter(dbCommand, "siteId", DbType.String, siteId);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns an empty collection when the page has no links; rows come back in whatever order
        /// the procedure returns, because nothing here sorts by SortOrder.
        /// </summary>
        public PageCommonModuleInstanceCollection GetPageCommonModuleInstanceList(int pageId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetPageCommonModuleInstanceByPageIdList");

            database.AddInParameter(dbCommand, "pageId", DbType.Int32, pageId);

            PageCommonModuleInstanceCollection collection = new PageCommonModuleInstanceCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    PageCommonModuleInstance entity = new PageCommonModuleInstance();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Looks up the link for one page and module instance pair; returns null when none exists
        /// and maps only the first row if the procedure returns more than one.
        /// </summary>
        public PageCommonModuleInstance GetPageCommonModuleInstance(int pageId, int moduleInstanceId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetPageCommonModuleInstanceByPageIdModuleInstanceIdDetail");

            database.AddInParameter(dbCommand, "pageId", DbType.Int32, pageId);
            database.AddInParameter(dbCommand, "moduleInstanceId", DbType.Int32, moduleInstanceId);

            PageCommonModuleInstance entity = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                if (reader.Read())
                {
                    entity = new PageCommonModuleInstance();
                    this.PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Deletes the link rows the procedure finds for this module instance, across whatever
        /// pages reference it, in a single call.
        /// </summary>
        public void DeletePageCommonModuleInstancesByModuleInstanceId(int moduleInstanceId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeletePageCommonModuleInstanceByModuleInstanceIdList");

            database.AddInParameter(dbCommand, "moduleInstanceId", DbType.Int32, moduleInstanceId);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Counterpart keyed by page: removes the links the procedure finds for pageId in one call.
        /// </summary>
        public void DeletePageCommonModuleInstancesByPageId(int pageId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeletePageCommonModuleInstanceByPageIdList");

            database.AddInParameter(dbCommand, "pageId", DbType.Int32, pageId);

            database.ExecuteNonQuery(dbCommand);
        }

        #endregion
    }
}
