/*
 * Persists links that pair an option of a source field with an option of a destination field. The
 * overrides plug the entity into BaseDao's single-row operations, and the public methods query or
 * delete the links for one source and destination field pair, or delete the mappings for a whole
 * site. The write parameters and the read columns carry the same four ids, so a row written by
 * insert or update can be read back through the same PopulateEntityFromReader.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class FieldOptionToFieldOptionDao : BaseDao<FieldOptionToFieldOption>, IFieldOptionToFieldOptionDao
    {
        #region Overrides of BaseDao<FieldOptionToFieldOption>

        /// <summary>
        /// Procedure names that BaseDao works with for this entity's single-row operations; each
        /// must match a procedure that exists in the database.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminField_AddFieldOptionToFieldOption"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicField_GetFieldOptionToFieldOptionDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminField_UpdateFieldOptionToFieldOption"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminField_DeleteFieldOptionToFieldOption"; }
        }

        /// <summary>
        /// Each of the four ids is bound as Int32 under the name the procedures declare. The field
        /// ids are stored next to the option ids, so each link row also records which pair of
        /// fields its two options belong to.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, FieldOptionToFieldOption entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "sourceField", DbType.Int32, entity.SourceFieldId);
            db.AddInParameter(command, "destinationField", DbType.Int32, entity.DestinationFieldId);
            db.AddInParameter(command, "sourceFieldOption", DbType.Int32, entity.SourceFieldOptionId);
            db.AddInParameter(command, "destinationFieldOption", DbType.Int32, entity.DestinationFieldOptionId);
        }

        /// <summary>
        /// All four columns are read with GetInt32, so this mapping expects none of them to be
        /// null.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, FieldOptionToFieldOption entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SourceFieldId = reader.GetInt32("source_field");
            entity.DestinationFieldId = reader.GetInt32("destination_field");
            entity.SourceFieldOptionId = reader.GetInt32("source_field_option");
            entity.DestinationFieldOptionId = reader.GetInt32("destination_field_option");
        }

        #endregion

        /// <summary>
        /// Returns the links between the two given fields, or an empty collection when there are
        /// none. Argument order matters: swapping source and destination asks the procedure for a
        /// different set.
        /// </summary>
        public FieldOptionToFieldOptionCollection GetFieldOptionToFieldOptions(int sourceField, int destinationField)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicField_GetFieldOptionToFieldOptionBySourceAndDestinationFields");
            db.AddInParameter(cmd, "sourceField", DbType.Int32, sourceField);
            db.AddInParameter(cmd, "destinationField", DbType.Int32, destinationField);

            var fieldOptionToFieldOptions = new FieldOptionToFieldOptionCollection();

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var fieldOptionToFieldOption = new FieldOptionToFieldOption();
                    PopulateEntityFromReader(dr, fieldOptionToFieldOption);
                    fieldOptionToFieldOptions.Add(fieldOptionToFieldOption);
                }
            }

            return fieldOptionToFieldOptions;
        }

        /// <summary>
        /// Takes the same two ids in the same order as GetFieldOptionToFieldOptions and returns
        /// nothing.
        /// </summary>
        public void DeleteFieldOptionToFieldOptions(int sourceField, int destinationField)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminField_DeleteFieldOptionToFieldOptionBySourceAndDestinationFields");
            db.AddInParameter(cmd, "sourceField", DbType.Int32, sourceField);
            db.AddInParameter(cmd, "destinationField", DbType.Int32, destinationField);

            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Site-wide delete; only the site id is passed, and which mappings it reaches is decided
        /// by the procedure.
        /// </summary>
        public void DeleteFieldOptionMappingsBySite(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminField_DeleteFieldOptionMappingsBySite");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(cmd);
        }
    }
}
