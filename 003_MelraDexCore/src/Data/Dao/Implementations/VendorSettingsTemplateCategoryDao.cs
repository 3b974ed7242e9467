/*
 * Links vendor settings templates to categories through stored procedures. The mapping overrides
 * add the template id and the category id after the base mapping. The extra methods fetch the link
 * for one category and template, list the links of one template, or delete links by site. Each
 * call builds its own command on a database from the factory and reads rows through
 * NullableDataReader.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Collections;
using System.Data;
using System.Data.Common;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class VendorSettingsTemplateCategoryDao : BaseDao<VendorSettingsTemplateCategory>, IVendorSettingsTemplateCategoryDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddVendorSettingsTemplateCategory"; }
        }

        protected override  string SelectStoredProcedureName
        {
            get { return "adminProduct_GetVendorSettingsTemplateCategoryDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateVendorSettingsTemplateCategory"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteVendorSettingsTemplateCategory"; }
        }

        /// <summary>
        /// Parameter names vendorSettingsTemplateId and categoryId must match those declared by the
        /// add and update procedures.
        /// </summary>
        protected override void  PopulateParametersFromEntity(Database db, DbCommand command, VendorSettingsTemplateCategory entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "vendorSettingsTemplateId", DbType.Int32, entity.VendorSettingsTemplateId);
            db.AddInParameter(command, "categoryId", DbType.Int32, entity.CategoryId);
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, VendorSettingsTemplateCategory entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.VendorSettingsTemplateId = reader.GetInt32("vendor_settings_template_id");
            entity.CategoryId = reader.GetInt32("category_id");
        }

        /// <summary>
        /// Takes the category id first and the template id second, so callers must not swap them.
        /// Each row read replaces the entity, so with rows A and then B, B is returned; with no
        /// rows, the result is null.
        /// </summary>
        public VendorSettingsTemplateCategory GetVendorSettingsTemplateCategory(int categoryId, int vendorSettingsTemplateId)
        {
            VendorSettingsTemplateCategory entity = null;
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorSettingsTemplateCategoryByCategoryAndTemplateId");
            database.AddInParameter(command, "vendorSettingsTemplateId", DbType.Int32, vendorSettingsTemplateId);
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    entity = new VendorSettingsTemplateCategory();
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }

        /// <summary>
        /// Returns every link of one template in the order the procedure yields them, or an empty
        /// collection.
        /// </summary>
        public VendorSettingsTemplateCategoryCollection GetVendorSettingsTemplateCategories(int templateId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorSettingsTemplateCategoryByTemplateIdList");
            database.AddInParameter(command, "vendorSettingsTemplateId", DbType.Int32, templateId);

            VendorSettingsTemplateCategoryCollection entities = new VendorSettingsTemplateCategoryCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    VendorSettingsTemplateCategory entity = new VendorSettingsTemplateCategory();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }


        /// <summary>
        /// The call passes only a site id, so neither template nor category narrows the delete
        /// here.
        /// </summary>
        public void DeleteVendorSettingsTemplateCategoriesBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_DeleteVendorSettingsTemplateCategoryBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }
    }
}
