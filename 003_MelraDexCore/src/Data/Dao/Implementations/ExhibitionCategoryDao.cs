/*
 * Maps exhibition category rows to ExhibitionCategory objects and back through named stored
 * procedures. The four procedure-name overrides and the two Populate methods specialise BaseDao
 * for this entity. The extra query methods build their own commands and run them, and they reuse
 * PopulateEntityFromReader for every row, so all reads share one column mapping. Each method
 * creates its own Database from the factory, so no connection or command state is kept between
 * calls. The paged query also reads a total row count from an output parameter once the rows have
 * been read.
 */
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ExhibitionCategoryDao : BaseDao<ExhibitionCategory>, IExhibitionCategoryDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminExhibition_AddExhibitionCategory"; }
        }


        protected override string SelectStoredProcedureName
        {
            get { return "publicExhibition_GetExhibitionCategoryDetail"; }
        }


        protected override string UpdateStoredProcedureName
        {
            get { return "adminExhibition_UpdateExhibitionCategory"; }
        }


        protected override string DeleteStoredProcedureName
        {
            get { return "adminExhibition_DeleteExhibitionCategory"; }
        }


        /// <summary>
        /// Calls the base mapping first and then adds this entity's five fields. Each parameter
        /// name must match a parameter declared by the procedure the command targets.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ExhibitionCategory entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "exhibitionId", DbType.Int32, entity.ExhibitionId);
            db.AddInParameter(command, "imageName", DbType.String, entity.ImageName);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
        }


        /// <summary>
        /// These column names are the result-set names of every category query. Any procedure whose
        /// rows pass through here must return name, exhibition_id, image_name, description and
        /// sort_order.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ExhibitionCategory entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.Name = reader.GetString("name");
            entity.ExhibitionId = reader.GetInt32("exhibition_id");
            entity.ImageName = reader.GetString("image_name");
            entity.Description = reader.GetString("description");
            entity.SortOrder = reader.GetInt32("sort_order");
        }


        /// <summary>
        /// Removes the categories of a site in a single procedure call. Nothing is read back, and
        /// the row count returned by ExecuteNonQuery is ignored, so a site with no categories is
        /// not treated as an error.
        /// </summary>
        public void DeleteExhibitionCategoryBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_DeleteExhibitionCategoryBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }


        /// <summary>
        /// Returns an empty collection, never null, when the exhibition has no categories. Rows are
        /// added in the order the procedure returns them.
        /// </summary>
        public ExhibitionCategoryCollection GetExhibitionCategoriesByExhibitionId(int exhibitionId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicExhibition_GetExhibitionCategoryByExhibitionIdList");
            db.AddInParameter(command, "exhibitionId", DbType.Int32, exhibitionId);
            ExhibitionCategoryCollection collection = new ExhibitionCategoryCollection();
            // The using block disposes the reader even if mapping a row throws partway through the
            // loop.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ExhibitionCategory entity = new ExhibitionCategory();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }


        /// <summary>
        /// The procedure receives startIndex and endIndex unchanged, so it alone decides whether
        /// the bounds are zero-based or inclusive. This method does not validate them.
        /// </summary>
        public ExhibitionCategoryCollection GetExhibitionCategoriesByExhibitionIdPageList(int exhibitionId, int startIndex, int endIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionCategoryByExhibitionIdPageList");

            db.AddInParameter(command, "exhibitionId", DbType.Int32, exhibitionId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

            // The output parameter has size 4, the byte width of an Int32. The procedure fills it
            // with the count that ends up in TotalCount.
            db.AddOutParameter(command, "rowCount", DbType.Int32, 4);

            ExhibitionCategoryCollection collection = new ExhibitionCategoryCollection();
            using(NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while(reader.Read())
                {
                    ExhibitionCategory entity = new ExhibitionCategory();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            // Output parameter values are available only after the reader has been closed. That is
            // why this read comes after the using block; moved inside it, the read would not see
            // the value.
            collection.TotalCount = (int?) db.GetParameterValue(command, "rowCount");
            return collection;
        }
    }
}
