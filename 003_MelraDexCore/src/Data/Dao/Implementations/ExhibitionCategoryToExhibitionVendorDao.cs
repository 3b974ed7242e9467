/*
 * Persists the link rows that place an exhibition vendor in an exhibition category, each link
 * carrying its own sort order. The procedure-name overrides and the two Populate methods
 * specialise BaseDao for this link entity. The extra methods query links from either side, by
 * vendor or by category, and bulk-delete them by site or by exhibition. The lookups share
 * PopulateEntityFromReader, so every query must return the exhibition_category_id,
 * exhibition_vendor_id and sort_order columns. Unlike the other DAOs here, this class is not
 * sealed.
 */
using System;

using Microsoft.Practices.EnterpriseLibrary.Data;

using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ExhibitionCategoryToExhibitionVendorDao : BaseDao<ExhibitionCategoryToExhibitionVendor>, IExhibitionCategoryToExhibitionVendorDao
    {
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminExhibition_DeleteExhibitionCategoryToExhibitionVendor";
            }
        }

        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminExhibition_AddExhibitionCategoryToExhibitionVendor";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicExhibition_GetExhibitionCategoryToExhibitionVendorDetail";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminExhibition_UpdateExhibitionCategoryToExhibitionVendor";
            }

        }

        /// <summary>
        /// Only three columns are mapped beyond the base fields, and rows from every lookup below
        /// must carry these exact names.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ExhibitionCategoryToExhibitionVendor entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ExhibitionCategoryId = reader.GetInt32("exhibition_category_id");
            entity.ExhibitionVendorId = reader.GetInt32("exhibition_vendor_id");
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        /// <summary>
        /// Both ids and the sort order are passed under camelCase parameter names, which differ
        /// from the snake_case column names read back in PopulateEntityFromReader.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ExhibitionCategoryToExhibitionVendor entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "exhibitionCategoryId", DbType.Int32, entity.ExhibitionCategoryId);
            db.AddInParameter(command, "exhibitionVendorId", DbType.Int32, entity.ExhibitionVendorId);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
        }

        /// <summary>
        /// Deletes every link belonging to the given site in one database call. The affected-row
        /// count is discarded.
        /// </summary>
        public void DeleteExhibitionCategoryToExhibitionVendorBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_DeleteExhibitionCategoryToExhibitionVendorBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }


        /// <summary>
        /// Collects all category links of one vendor. An id with no links gives an empty collection
        /// rather than null.
        /// </summary>
        public ExhibitionCategoryToExhibitionVendorCollection GetExhibitionCategoryToExhibitionVendorsByExhibitionVendorId(int exhibitionVendorId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionCategoryToExhibitionVendorCollectionByVendorIdList");
            db.AddInParameter(command, "exhibitionVendorId", DbType.Int32, exhibitionVendorId);
            ExhibitionCategoryToExhibitionVendorCollection collection = new ExhibitionCategoryToExhibitionVendorCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ExhibitionCategoryToExhibitionVendor entity = new ExhibitionCategoryToExhibitionVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Does the same lookup as the vendor-keyed method, keyed on the category side instead. The
        /// order of the result is whatever the procedure returns, because the loop adds rows as
        /// they are read.
        /// </summary>
        public ExhibitionCategoryToExhibitionVendorCollection GetExhibitionCategoryToExhibitionVendorsByExhibitionCategoryId(int exhibitionCategoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionCategoryToExhibitionVendorByExhibitionCategoryIdList");
            db.AddInParameter(command, "exhibitionCategoryId", DbType.Int32, exhibitionCategoryId);
            ExhibitionCategoryToExhibitionVendorCollection collection = new ExhibitionCategoryToExhibitionVendorCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ExhibitionCategoryToExhibitionVendor entity = new ExhibitionCategoryToExhibitionVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Keyed on the exhibition id, which is not one of the columns this link entity maps. The
        /// procedure itself must therefore resolve which links belong to the exhibition.
        /// </summary>
        public void DeleteExhibitionCategoryToExhibitionVendorsByExhibitionId(int exhibitionId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_DeleteExhibitionCategoryToExhibitionVendorByExhibitionIdList");
            db.AddInParameter(command, "exhibitionId", DbType.Int32, exhibitionId);
            db.ExecuteNonQuery(command);
        }
    }
}
