/*
 * Maps links between an uploaded product and a category as UploadedProductCategory entities.
 * Insert, select and delete names are handed to BaseDao, but the update name property throws, so
 * updates are not supported. GetUploadedProductCategories lists every category link for one
 * uploaded product through the shared row mapping.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class UploadedProductCategoryDao : BaseDao<UploadedProductCategory>, IUploadedProductCategoryDao
    {
        #region Database stored procedures
        protected override string InsertStoredProcedureName { get { return "adminUploadedProduct_AddUploadedProductCategory"; } }

        protected override string SelectStoredProcedureName { get { return "adminUploadedProduct_GetUploadedProductCategoryDetail"; } }

        /// <summary>
        /// Reading this property throws NotSupportedException, so any operation that asks for the
        /// update procedure fails at that point before reaching the database.
        /// </summary>
        protected override string UpdateStoredProcedureName { get { throw new NotSupportedException(); } }

        protected override string DeleteStoredProcedureName { get { return "adminUploadedProduct_DeleteUploadedProductCategory"; } }
        #endregion

        #region Overrides

        /// <summary>
        /// Only the two keys are sent after the base parameters, because the entity carries no
        /// other fields.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, UploadedProductCategory entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "categoryId", DbType.Int32, entity.CategoryId);
            db.AddInParameter(command, "uploadedProductId", DbType.Int32, entity.UploadedProductId);
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, UploadedProductCategory entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.CategoryId = reader.GetInt32("category_id");
            entity.UploadedProductId = reader.GetInt32("uploaded_product_id");
        }

        #endregion

        #region Concrete methods
        /// <summary>
        /// Returns one entity per category linked to the product, or an empty collection when there
        /// are none.
        /// </summary>
        public UploadedProductCategoryCollection GetUploadedProductCategories(int uploadedProductId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminUploadedProduct_GetUploadedProductCategoryByUploadedProductIdList");
            db.AddInParameter(cmd, "uploadedProductId", DbType.Int32, uploadedProductId);
            var taskSettingCollection = new UploadedProductCategoryCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    var taskSetting = new UploadedProductCategory();
                    PopulateEntityFromReader(reader, taskSetting);
                    taskSettingCollection.Add(taskSetting);
                }
            }
            return taskSettingCollection;
        }
        #endregion
    }
}
