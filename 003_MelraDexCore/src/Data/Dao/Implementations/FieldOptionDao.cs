/*
 * Maps field option records to and from stored procedure calls. The four procedure-name overrides
 * and the two populate methods plug this entity into BaseDao's single-row create, read, update and
 * delete operations, while the public methods run list queries and bulk deletes directly. Every
 * list query follows the same path: open the default configured database, bind the filter
 * parameters, stream the result rows through PopulateEntityFromReader into a new
 * FieldOptionCollection, and return it. Because all of them share that one populate method, each
 * list procedure must return the same column names that PopulateEntityFromReader reads.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class FieldOptionDao : BaseDao<FieldOption>, IFieldOptionDao
    {
        #region Overrides of BaseDao<FieldOption>

        /// <summary>
        /// Procedure names that BaseDao works with for this entity's single-row insert, detail
        /// read, update and delete; renaming a procedure in the database means changing the
        /// matching string here.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminField_AddFieldOption"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicField_GetFieldOptionDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminField_UpdateFieldOption"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminField_DeleteFieldOption"; }
        }

        /// <summary>
        /// Binds entity values to the write procedures after the base parameters, so the parameter
        /// names here must match the ones the procedures declare. PredefinedOptionId is the one
        /// value that is read back as nullable below, so it can hold null.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, FieldOption entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "fieldId", DbType.Int32, entity.FieldId);
            db.AddInParameter(command, "predefinedOptionId", DbType.Int32, entity.PredefinedOptionId);
            db.AddInParameter(command, "fieldOption", DbType.String, entity.FieldOptionValue);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
        }

        /// <summary>
        /// Fills one entity from the reader's current row. predefined_option_id is read with the
        /// nullable accessor, so a row without a predefined option loads as null; the other three
        /// columns are read with non-nullable accessors.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, FieldOption entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.FieldId = reader.GetInt32("field_id");
            entity.PredefinedOptionId = reader.GetNullableInt32("predefined_option_id");
            entity.FieldOptionValue = reader.GetString("option_value");
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        #endregion

        /// <summary>
        /// Returns the options for one field, or an empty collection when no row matches, never
        /// null. It differs from GetAllFieldOptions only in the procedure it calls, so which rows
        /// each one includes is decided in the database.
        /// </summary>
        public FieldOptionCollection GetFieldOptions(int fieldId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicField_GetFieldOptionByFieldIdList");
            db.AddInParameter(cmd, "fieldId", DbType.Int32, fieldId);

            var fieldOptions = new FieldOptionCollection();

            // The using block disposes the reader even if a populate call throws mid-loop;
            // entities are added in the order the procedure returns the rows.
            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var fieldOption = new FieldOption();
                    PopulateEntityFromReader(dr, fieldOption);
                    fieldOptions.Add(fieldOption);
                }
            }

            return fieldOptions;
        }

        public FieldOptionCollection GetAllFieldOptions(int fieldId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicField_GetAllFieldOptionsByFieldIdList");
            db.AddInParameter(cmd, "fieldId", DbType.Int32, fieldId);

            var fieldOptions = new FieldOptionCollection();

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var fieldOption = new FieldOption();
                    PopulateEntityFromReader(dr, fieldOption);
                    fieldOptions.Add(fieldOption);
                }
            }

            return fieldOptions;
        }

        /// <summary>
        /// Removes the options of one field in a single call; nothing is returned, so the caller
        /// cannot tell how many rows were affected.
        /// </summary>
        public void DeleteFieldOptions(int fieldId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminField_DeleteFieldOptionByFieldIdList");
            db.AddInParameter(cmd, "fieldId", DbType.Int32, fieldId);

            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Site-scoped counterpart of DeleteFieldOptions; only the site id is passed, and the rows
        /// it reaches are chosen by the procedure.
        /// </summary>
        public void DeleteFieldOptionListBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminField_DeleteFieldOptionBySiteIdList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Returns the options matching a site and a field content type, or an empty collection
        /// when none match.
        /// </summary>
        public FieldOptionCollection GetFieldOptionsBySiteIdFieldType(int siteId, ContentType fieldContentType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicField_GetFieldOptionBySiteIdFieldContentTypeIdList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            // The cast sends the enum's underlying number, so ContentType values must stay aligned
            // with the ids the database stores.
            db.AddInParameter(cmd, "fieldContentTypeId", DbType.Int32, (int)fieldContentType);

            var fieldOptions = new FieldOptionCollection();

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var fieldOption = new FieldOption();
                    PopulateEntityFromReader(dr, fieldOption);
                    fieldOptions.Add(fieldOption);
                }
            }

            return fieldOptions;
        }

        /// <summary>
        /// The whole id list goes in as one string parameter and is parsed inside the procedure, so
        /// callers must build it in the format that procedure expects.
        /// </summary>
        public FieldOptionCollection GetFieldOptions(string fieldOptionIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicField_GetFieldOptionByFieldOptionIdsList");
            db.AddInParameter(cmd, "fieldOptionIds", DbType.String, fieldOptionIds);

            var fieldOptions = new FieldOptionCollection();

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var fieldOption = new FieldOption();
                    PopulateEntityFromReader(dr, fieldOption);
                    fieldOptions.Add(fieldOption);
                }
            }

            return fieldOptions;
        }
    }
}
