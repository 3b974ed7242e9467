#region Using Directives

using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Manage all interactions to the lead_field_type table.
	/// </summary>
	public sealed class LeadFieldTypeDao : BaseDao<LeadFieldType>, ILeadFieldTypeDao
	{
		#region BaseDao Abstract Members

		/// <summary>
		/// Gets the stored procedure name for all Insert operations.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { return "adminLead_AddLeadFieldType"; }
		}

		/// <summary>
		/// Gets the stored procedure name for all Select operations.
		/// </summary>
		protected override string SelectStoredProcedureName
		{
			get { return "publicLead_GetLeadFieldTypeDetail"; }
		}

		/// <summary>
		/// Gets the stored procedure name for Update operations.
		/// </summary>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminLead_UpdateLeadFieldType"; }
		}

		/// <summary>
		/// Gets the stored procedure name for Delete operations.
		/// </summary>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminLead_DeleteLeadFieldType"; }
		}

		/// <summary>
		/// Populates the LeadFieldType object passed from the <see cref="NullableDataReader"/> object passed.
		/// </summary>
		/// <param name="reader">NullableDataReader for the LeadFieldType object.</param>
		/// <param name="entity">LeadFieldType object to be populated from Database.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, LeadFieldType entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			// The stored integer is cast straight to the enum, so an id with no matching member
			// still loads as an unnamed enum value without error.
			entity.ContentType = (ContentType) reader.GetInt32("contentTypeId");
			entity.ContentId = reader.GetInt32("contentId");
			entity.Question = reader.GetString("question");
			// Same rule as the content type: the integer is cast without a range check.
			entity.InputType = (LeadFieldInputType) reader.GetInt32("leadFieldInputTypeId");
			entity.ValidationExpression = reader.GetString("validationExpression");
			entity.IsRequired = reader.GetBoolean("is_required");
			// The sort order is loaded as stored; this method does not reorder the rows.
			entity.SortOrder = reader.GetInt32("sort_order");
		}

		/// <summary>
		/// Populates all the stored procedure parameters for Insert and Update operations.
		/// </summary>
		/// <param name="db">Database object for the operation.</param>
		/// <param name="command">DbCommand for the operation.</param>
		/// <param name="entity">LeadFieldType object containing the information to be inserted into or to update the database.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, LeadFieldType entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			// Enums are written back as their integer values, mirroring the casts used when
			// reading.
			db.AddInParameter(command, "contentTypeId", DbType.Int32, (int) entity.ContentType);
			db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
			db.AddInParameter(command, "question", DbType.String, entity.Question);
			db.AddInParameter(command, "leadFieldInputTypeId", DbType.Int32, (int) entity.InputType);
			db.AddInParameter(command, "validationExpression", DbType.String, entity.ValidationExpression);
			db.AddInParameter(command, "isRequired", DbType.Boolean, entity.IsRequired);
			db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
		}

		#endregion

		#region ILeadFieldTypeDao Members

		/// <summary>
		/// Get LeadFieldType list by ContentTypeId and ContentId.
		/// </summary>
		/// <param name="contentType">ContentType of the LeadFieldType to fetch.</param>
		/// <param name="contentId">ContentId of the LeadFieldType to fetch.</param>
		/// <returns>LeadFieldTypeCollection containing LeadFieldType for ContentTypeId and ContentId asked.</returns>
		public LeadFieldTypeCollection GetLeadFieldTypeList(ContentType contentType, int contentId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicLead_GetLeadFieldTypeList");

			// Field types are keyed by the pair of content type and content id, and both must be
			// given.
			database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int) contentType);
			database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);

			// An empty collection is returned when no field types exist for the pair.
			LeadFieldTypeCollection leadFieldTypes = new LeadFieldTypeCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					LeadFieldType leadFieldType = new LeadFieldType();
					PopulateEntityFromReader(reader, leadFieldType);
					leadFieldTypes.Add(leadFieldType);
				}
			}

			return leadFieldTypes;
		}

		#endregion
	}
}
