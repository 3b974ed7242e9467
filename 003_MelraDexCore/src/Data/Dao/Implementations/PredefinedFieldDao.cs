/*
 * Reads and updates PredefinedField rows, each a FieldType with text, through stored procedures.
 * Only the select and update names are available, because the insert and delete name overrides
 * throw NotSupportedException, so any base operation that asks for them fails. FieldType is stored
 * as its integer value in both directions. GetPredefinedFields lists one type and
 * GetAllPredefinedFields lists every row, and both map rows through PopulateEntityFromReader.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
	using System;
	using System.Data;
	using System.Data.Common;

	using Microsoft.Practices.EnterpriseLibrary.Data;

	using MelraDex.Core.Data.Collections;
	using MelraDex.Core.Data.Dao.Interfaces;
	using MelraDex.Core.Data.Entities;
	using NullableDataReader = MelraDex.Core.Data.NullableDataReader;

	public sealed class PredefinedFieldDao : BaseDao<PredefinedField>, IPredefinedFieldDao
	{
		/// <summary>
		/// Reading this property throws NotSupportedException, so any path that needs an insert
		/// procedure name fails at the lookup, before a command is built.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { throw new NotSupportedException(); }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicField_GetPredefinedFieldDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminField_UpdatePredefinedField"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// The update procedure takes fieldTypeId, while GetPredefinedFields below names its
		/// parameter fieldType. Each name must match its own procedure.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, PredefinedField entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "fieldTypeId", DbType.Int32, (int)entity.FieldType);
			db.AddInParameter(command, "fieldText", DbType.String, entity.FieldText);
		}

		/// <summary>
		/// The FieldType cast accepts any integer from field_type_id, including one with no named
		/// member.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, PredefinedField entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			entity.FieldType = (FieldType)reader.GetInt32("field_type_id");
			entity.FieldText = reader.GetString("field_text");
		}

		/// <summary>
		/// Sends the enum as its integer and returns an empty collection when no field has this
		/// type.
		/// </summary>
		public PredefinedFieldCollection GetPredefinedFields(FieldType fieldType)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicField_GetPredefinedFieldByFieldTypeList");

			database.AddInParameter(dbCommand, "fieldType", DbType.Int32, (int)fieldType);

			PredefinedFieldCollection predefinedFields = new PredefinedFieldCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					PredefinedField predefinedField = new PredefinedField();
					PopulateEntityFromReader(reader, predefinedField);
					predefinedFields.Add(predefinedField);
				}
			}

			return predefinedFields;
		}

		/// <summary>
		/// Takes no parameters and returns every row the list procedure yields, or an empty
		/// collection when there are none.
		/// </summary>
		public PredefinedFieldCollection GetAllPredefinedFields()
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminField_GetPredefinedFieldList");

			PredefinedFieldCollection predefinedFields = new PredefinedFieldCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					PredefinedField predefinedField = new PredefinedField();
					PopulateEntityFromReader(reader, predefinedField);
					predefinedFields.Add(predefinedField);
				}
			}

			return predefinedFields;
		}
	}
}
