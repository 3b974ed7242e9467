/*
 * Stores exhibition vendors, a vendor's entry in an exhibition with booth, description, logo and a
 * linked article, and provides lookups over them. BaseDao is specialised through the
 * procedure-name overrides and the two Populate methods, and every lookup builds its own command
 * and maps each row with PopulateEntityFromReader. There are two paged queries with different
 * parameter styles. One takes a category id with a page index and page size, and the other takes
 * an exhibition id with start and end indexes. Both copy a total count from an output parameter
 * once the rows are read, and RestoreExhibitionVendor reuses the parameter mapping and adds the id
 * and creation time.
 */
using System;
using System.Text;

using Microsoft.Practices.EnterpriseLibrary.Data;

using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ExhibitionVendorDao : BaseDao<ExhibitionVendor>, IExhibitionVendorDao
    {
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminExhibition_DeleteExhibitionVendor";
            }
        }

        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminExhibition_AddExhibitionVendor";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicExhibition_GetExhibitionVendorDetail";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminExhibition_UpdateExhibitionVendor";
            }

        }

        /// <summary>
        /// Reads six vendor columns after the base fields. Any procedure whose rows go through this
        /// method must return all of them.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ExhibitionVendor entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ArticleId = reader.GetInt32("article_id");
            entity.Booth = reader.GetString("booth");
            entity.Description = reader.GetString("description");
            entity.LogoName = reader.GetString("logo_name");
            entity.VendorId = reader.GetInt32("vendor_id");
            entity.ExhibitionId = reader.GetInt32("exhibition_id");
        }

        /// <summary>
        /// RestoreExhibitionVendor also calls this method, so its procedure receives these six
        /// parameters as well as the two it appends.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ExhibitionVendor entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "articleId", DbType.Int32, entity.ArticleId);
            db.AddInParameter(command, "booth", DbType.String, entity.Booth);
            db.AddInParameter(command, "logoName", DbType.String, entity.LogoName);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
            db.AddInParameter(command, "vendorId", DbType.String, entity.VendorId);
            db.AddInParameter(command, "exhibitionId", DbType.Int32, entity.ExhibitionId);
        }

        /// <summary>
        /// Removes the vendor entries of a whole site in one call. The affected-row count is
        /// dropped.
        /// </summary>
        public void DeleteExhibitionVendorBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_DeleteExhibitionVendorBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }


        /// <summary>
        /// Unlike the exhibition-based page list, this one pages by page index and page size, and
        /// both are passed to the procedure unchanged. Whether pageIndex starts at 0 or 1 is
        /// defined by the procedure, not here.
        /// </summary>
        public ExhibitionVendorCollection GetExhibitionVendorsByExhibitionCategoryIdPageIndexPageSizeList(int exhibitionCategoryId, int pageIndex, int pageSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionVendorsByExhibitionCategoryIdPageIndexPageSizeList");
            db.AddInParameter(command, "exhibitionCategoryId", DbType.Int32, exhibitionCategoryId);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddOutParameter(command, "rowCount", DbType.Int32, 0);

            ExhibitionVendorCollection collection = new ExhibitionVendorCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ExhibitionVendor entity = new ExhibitionVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            // Read only after the reader is disposed, when the output parameter value becomes
            // available. The cast keeps TotalCount nullable.
            collection.TotalCount = (int?)db.GetParameterValue(command, "rowCount");
            return collection;
        }

        /// <summary>
        /// The unpaged form of the category lookup, returning every vendor in the category in a
        /// single collection.
        /// </summary>
        public ExhibitionVendorCollection GetExhibitionVendorsByExhibitionCategoryIdList(int exhibitionCategoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionVendorsByExhibitionCategoryIdList");
            db.AddInParameter(command, "exhibitionCategoryId", DbType.Int32, exhibitionCategoryId);

            ExhibitionVendorCollection collection = new ExhibitionVendorCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ExhibitionVendor entity = new ExhibitionVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Exhibition-based paging uses start and end indexes, the same style as the exhibition and
        /// category page lists in the other DAOs.
        /// </summary>
        public ExhibitionVendorCollection GetExhibitionVendorsByExhibitionIdPage(int exhibitionId, int startIndex, int endIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionVendorByExhibitionIdPageList");

            db.AddInParameter(command, "exhibitionId", DbType.Int32, exhibitionId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddOutParameter(command, "rowCount", DbType.Int32, 4);           

            ExhibitionVendorCollection collection = new ExhibitionVendorCollection();
            using(NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while(reader.Read())
                {
                    ExhibitionVendor entity = new ExhibitionVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            collection.TotalCount = (int?) db.GetParameterValue(command, "rowCount");
            return collection;
        }

        /// <summary>
        /// Returns null when no row matches. The loop replaces the entity on every row, so if the
        /// procedure returns, say, three rows, the third one read is the one returned.
        /// </summary>
        public ExhibitionVendor GetExhibitionVendorByArticle(int articleId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionVendorByArticleId");
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);

            ExhibitionVendor entity = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    entity = new ExhibitionVendor();
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;

        }

        /// <summary>
        /// Returns all vendors of an exhibition, unpaged. The collection is empty if there are
        /// none.
        /// </summary>
        public ExhibitionVendorCollection GetExhibitionVendorsByExhibitionId(int exhibitionId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionVendorByExhibitionIdList");
            db.AddInParameter(command, "exhibitionId", DbType.Int32, exhibitionId);

            ExhibitionVendorCollection collection = new ExhibitionVendorCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ExhibitionVendor entity = new ExhibitionVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// The ids travel as one string parameter, so the caller must format the list in whatever
        /// form the procedure splits it. Nothing matching yields an empty collection.
        /// </summary>
        public ExhibitionVendorCollection GetExhibitionVendorsByVendorIds(string vendorIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionVendorByVendorIds");
            db.AddInParameter(command, "vendorIds", DbType.String, vendorIds);

            ExhibitionVendorCollection collection = new ExhibitionVendorCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ExhibitionVendor entity = new ExhibitionVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Restores a vendor entry with its existing Id and Created, which are appended after the
        /// regular field parameters from PopulateParametersFromEntity.
        /// </summary>
        public void RestoreExhibitionVendor(ExhibitionVendor exhibitionVendor)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_RestoreExhibitionVendor");
            PopulateParametersFromEntity(db, command, exhibitionVendor);
            db.AddInParameter(command, "exhibitionVendorId", DbType.Int32, exhibitionVendor.Id);
            db.AddInParameter(command, "created", DbType.DateTime, exhibitionVendor.Created);
            db.ExecuteNonQuery(command);
        }
    }
}
