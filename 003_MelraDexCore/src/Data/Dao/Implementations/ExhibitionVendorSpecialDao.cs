/*
 * Reads and writes exhibition vendor specials through named stored procedures, using Enterprise
 * Library's Database to build the commands. The procedure-name overrides and the two populate
 * methods plug into BaseDao's generic create, read, update and delete path. The custom methods
 * each open their own Database from DatabaseFactory and build a command. Where they return rows,
 * they map each one through PopulateEntityFromReader, so any column added there applies to every
 * query. The paged query also reads an output row count once its reader is closed.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Sealed data-access class for ExhibitionVendorSpecial that adds site-wide deletion and two
    /// per-vendor list queries to the inherited single-entity operations.
    /// </summary>
    public sealed class ExhibitionVendorSpecialDao : BaseDao<ExhibitionVendorSpecial>, IExhibitionVendorSpecialDao
    {
        #region Constructors

        #endregion
        #region Properties

        /// <summary>
        /// The four overrides below give the procedure names for insert, single-row select, update
        /// and delete; the select name carries the public prefix and the other three the admin
        /// prefix.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminExhibition_AddExhibitionVendorSpecial"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicExhibition_GetExhibitionVendorSpecialDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminExhibition_UpdateExhibitionVendorSpecial"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminExhibition_DeleteExhibitionVendorSpecial"; }
        }

        #endregion

        /// <summary>
        /// Parameter names here are camelCase while the reader columns below are snake_case, so
        /// renaming a property means changing both methods and the matching procedures.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ExhibitionVendorSpecial entity)
        {
            // The base call runs first so any parameters it adds sit on the command before the
            // four entity-specific ones.
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "exhibitionVendorId", DbType.Int32, entity.ExhibitionVendorId);
            db.AddInParameter(command, "title", DbType.String, entity.Title);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
            db.AddInParameter(command, "imageName", DbType.String, entity.ImageName);
        }

        /// <summary>
        /// Every list method in this class reuses this mapping, so a column missing from any
        /// procedure's result set breaks that query when the reader asks for it.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ExhibitionVendorSpecial entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.Description = reader.GetString("description");
            entity.ExhibitionVendorId = reader.GetInt32("exhibition_vendor_id");
            entity.ImageName = reader.GetString("image_name");
            entity.Title = reader.GetString("title");
        }

        #region Custom methods
        /// <summary>
        /// Removes every special tied to the given site in one procedure call; the affected-row
        /// count from ExecuteNonQuery is discarded, so nothing shows whether any rows existed.
        /// </summary>
        public void DeleteExhibitionVendorSpecialBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_DeleteExhibitionVendorSpecialBySiteIdList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);

        }

        /// <summary>
        /// Returns one page of a vendor's specials: the collection holds only that page's rows, and
        /// TotalCount carries the full count that the procedure reports through rowCount.
        /// </summary>
        public ExhibitionVendorSpecialCollection GetExhibitionVendorSpecialsByExhibitionVendorIdPageIndexPageSizeList(int exhibitionVendorId, int pageIndex, int pageSize)
        {
            Database db = DatabaseFactory.CreateDatabase();

            DbCommand command = db.GetStoredProcCommand("publicExhibition_GetExhibitionVendorSpecialsByExhibitionVendorIdPageIndexPageSizeList");
            db.AddInParameter(command, "exhibitionVendorId", DbType.Int32, exhibitionVendorId);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            // Output parameter seeded with size 0; the procedure fills it, and it is read only
            // after the result set has been consumed.
            db.AddOutParameter(command, "rowCount", DbType.Int32, 0);

            ExhibitionVendorSpecialCollection collection = new ExhibitionVendorSpecialCollection();

            // The using block closes the reader before GetParameterValue runs, because ADO.NET
            // providers such as SqlClient fill output parameters only after the reader closes.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ExhibitionVendorSpecial entity = new ExhibitionVendorSpecial();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            // Unboxing cast: if the procedure leaves rowCount as DBNull, this throws an
            // InvalidCastException instead of returning zero.
            collection.TotalCount = (int)db.GetParameterValue(command, "rowCount");

            return collection;
        }
        
        /// <summary>
        /// Unpaged form of the query above; it returns all of the vendor's specials and leaves
        /// TotalCount unset.
        /// </summary>
        public ExhibitionVendorSpecialCollection GetExhibitionVendorSpecialsByExhibitionVendorIdList(int exhibitionVendorId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicExhibition_GetExhibitionVendorSpecialsByExhibitionVendorIdList");
            db.AddInParameter(command, "exhibitionVendorId", DbType.Int32, exhibitionVendorId);

            ExhibitionVendorSpecialCollection collection = new ExhibitionVendorSpecialCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ExhibitionVendorSpecial entity = new ExhibitionVendorSpecial();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        #endregion

    }
}
