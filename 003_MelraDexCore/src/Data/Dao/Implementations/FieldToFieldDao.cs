/*
 * Persists relations between a source field and a destination field, each with an optional
 * prerequisite field and an optional option of that field. The overrides give BaseDao the
 * procedure names and mappings for single-row operations; the public methods look relations up by
 * source, by destination, by prerequisite field or by an exact source and destination pair, and
 * delete the mappings for a site. All lookups read rows through the same PopulateEntityFromReader,
 * so each procedure must return the four columns it reads. The pair lookup returns one entity or
 * null, while the other lookups return a collection that may be empty.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class FieldToFieldDao : BaseDao<FieldToField>, IFieldToFieldDao
    {
        #region Overrides of BaseDao<FieldToField>

        /// <summary>
        /// Procedure names that BaseDao works with for this entity's single-row operations.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminField_DeleteFieldToField"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminField_AddFieldToField"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminField_UpdateFieldToField"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminField_GetFieldToFieldDetail"; }
        }

        /// <summary>
        /// The prerequisite columns are read with the nullable accessor, so a relation without a
        /// prerequisite loads with null in both; source_field and destination_field are read as
        /// non-nullable.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, FieldToField entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SourceFieldId = reader.GetInt32("source_field");
            entity.DestinationFieldId = reader.GetInt32("destination_field");
            entity.PrerequisiteFieldId = reader.GetNullableInt32("prerequisite_field");
            entity.PrerequisiteFieldOptionId = reader.GetNullableInt32("prerequisite_field_option");
        }

        /// <summary>
        /// The two prerequisite values are bound from the same properties that take the nullable
        /// reads above, so a relation without a prerequisite is written back as it was read.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, FieldToField entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "sourceField", DbType.Int32, entity.SourceFieldId);
            db.AddInParameter(command, "destinationField", DbType.Int32, entity.DestinationFieldId);
            db.AddInParameter(command, "prerequisiteField", DbType.Int32, entity.PrerequisiteFieldId);
            db.AddInParameter(command, "prerequisiteFieldOption", DbType.Int32, entity.PrerequisiteFieldOptionId);
        }

        #endregion

        /// <summary>
        /// Returns the relations for one source field, or an empty collection when none match.
        /// </summary>
        public FieldToFieldCollection GetFieldToFieldsBySource(int sourceField)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminField_GetFieldToFieldsBySourceField");
            db.AddInParameter(cmd, "sourceField", DbType.Int32, sourceField);

            var fieldToFields = new FieldToFieldCollection();

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var fieldToField = new FieldToField();
                    PopulateEntityFromReader(dr, fieldToField);
                    fieldToFields.Add(fieldToField);
                }
            }

            return fieldToFields;
        }

        /// <summary>
        /// Returns the relations for one prerequisite field, or an empty collection when none
        /// match.
        /// </summary>
        public FieldToFieldCollection GetFieldToFieldsByPrerequisite(int prerequisiteField)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminField_GetFieldToFieldsByPrerequisiteField");
            db.AddInParameter(cmd, "prerequisiteField", DbType.Int32, prerequisiteField);

            var fieldToFields = new FieldToFieldCollection();

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var fieldToField = new FieldToField();
                    PopulateEntityFromReader(dr, fieldToField);
                    fieldToFields.Add(fieldToField);
                }
            }

            return fieldToFields;
        }

        /// <summary>
        /// Returns the relations for one destination field, or an empty collection when none match.
        /// </summary>
        public FieldToFieldCollection GetFieldToFieldsByDestination(int destinationField)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminField_GetFieldToFieldsByDestinationField");
            db.AddInParameter(cmd, "destinationField", DbType.Int32, destinationField);

            var fieldToFields = new FieldToFieldCollection();

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var fieldToField = new FieldToField();
                    PopulateEntityFromReader(dr, fieldToField);
                    fieldToFields.Add(fieldToField);
                }
            }

            return fieldToFields;
        }

        /// <summary>
        /// Only the first row is read: if the procedure returns several rows for the pair, the rest
        /// are ignored, and with no row the method returns null, so callers must check for null.
        /// </summary>
        public FieldToField GetFieldToFieldBySourceAndDestination(int sourceField, int destinationField)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminField_GetFieldToFieldsBySourceDestinationFields");
            db.AddInParameter(cmd, "sourceField", DbType.Int32, sourceField);
            db.AddInParameter(cmd, "destinationField", DbType.Int32, destinationField);

            FieldToField fieldToField = null;

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                if (dr.Read()) {
                    fieldToField = new FieldToField();
                    PopulateEntityFromReader(dr, fieldToField); 
                }

            }
            return fieldToField;
        }

        /// <summary>
        /// Site-wide delete of field mappings; only the site id is passed, and which rows it
        /// reaches is decided by the procedure.
        /// </summary>
        public void DeleteFieldMappingsBySite(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminField_DeleteFieldMappingsBySite");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(cmd);
        }
    }
}
