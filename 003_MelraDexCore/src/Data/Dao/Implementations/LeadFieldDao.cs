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
	/// Manage all interactions to the lead_field table.
	/// </summary>
	public sealed class LeadFieldDao : BaseDao<LeadField>, ILeadFieldDao
	{
		#region BaseDao Abstract Members

		/// <summary>
		/// Gets the stored procedure name for all Insert operations.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { return "adminLead_AddLeadField"; }
		}

		/// <summary>
		/// Gets the stored procedure name for all Select operations.
		/// </summary>
		protected override string SelectStoredProcedureName
		{
			get { return "publicLead_GetLeadFieldDetail"; }
		}

		/// <summary>
		/// Gets the stored procedure name for Update operations.
		/// </summary>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminLead_UpdateLeadField"; }
		}

		/// <summary>
		/// Gets the stored procedure name for Delete operations.
		/// </summary>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminLead_DeleteLeadField"; }
		}

		/// <summary>
		/// Populates the LeadField object passed from the <see cref="NullableDataReader"/> object passed.
		/// </summary>
		/// <param name="reader">NullableDataReader for the LeadField object.</param>
		/// <param name="entity">LeadField object to be populated from Database.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, LeadField entity)
		{
			// The base call fills the shared columns first; the lines below only add the columns
			// specific to this table.
			base.PopulateEntityFromReader(reader, entity);
			// Column names here must match the result set of every procedure whose rows pass
			// through this method, both the detail and the list procedures.
			entity.LeadId = reader.GetInt32("lead_id");
			entity.FieldId = reader.GetInt32("field_id");
			entity.FieldValue = reader.GetString("field_value");
			entity.IsFieldOption = reader.GetBoolean("is_field_option");
		}

		/// <summary>
		/// Populates all the stored procedure parameters for Insert and Update operations.
		/// </summary>
		/// <param name="db">Database object for the operation.</param>
		/// <param name="command">DbCommand for the operation.</param>
		/// <param name="entity">LeadField object containing the information to be inserted into or to update the database.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, LeadField entity)
		{
			// The same parameters serve both insert and update, so a parameter added here must be
			// accepted by both procedures.
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "leadId", DbType.Int32, entity.LeadId);
			db.AddInParameter(command, "fieldId", DbType.Int32, entity.FieldId);
			db.AddInParameter(command, "fieldValue", DbType.String, entity.FieldValue);
			db.AddInParameter(command, "isFieldOption", DbType.Boolean,
			                  entity.IsFieldOption);
		}

		#endregion

		#region ILeadFieldDao Members

		/// <summary>
		/// Get LeadField list by LeadId.
		/// </summary>
		/// <param name="leadId">LeadId of the LeadField to fetch.</param>
		/// <returns>LeadFieldCollection containing LeadField for LeadId asked.</returns>
		public LeadFieldCollection GetLeadFieldCollection(int leadId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminLead_GetLeadFieldByLeadIdList");
			database.AddInParameter(dbCommand, "leadId", DbType.Int32, leadId);

			// An empty collection, never null, is returned when the lead has no fields.
			var leadFields = new LeadFieldCollection();

			// Disposing the wrapper ends reading before the collection is returned, so callers
			// never hold an open reader.
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					LeadField leadField = new LeadField();
					PopulateEntityFromReader(reader, leadField);
					leadFields.Add(leadField);
				}
			}

			return leadFields;
		}

		/// <summary>
		/// Delete LeadField list by SiteId.
		/// </summary>
		/// <param name="siteId">SiteId of the LeadField to delete.</param>
		public void DeleteLeadFieldListBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminLead_DeleteLeadFieldBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Removes the field values tied to one public user's leads; the matching option rows have
		/// their own delete method.
		/// </summary>
		public void DeleteLeadFieldsByPublicUserId(int publicUserId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminLead_DeleteLeadFieldByPublicUserIdList");
			database.AddInParameter(dbCommand, "publicUserId", DbType.Int32, publicUserId);
			database.ExecuteNonQuery(dbCommand);
		}

		#endregion
	}
}
