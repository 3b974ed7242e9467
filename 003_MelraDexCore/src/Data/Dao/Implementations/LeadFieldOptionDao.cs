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
	/// Manage all interactions to the lead_field_option table.
	/// </summary>
	public sealed class LeadFieldOptionDao : BaseDao<LeadFieldOption>, ILeadFieldOptionDao
	{
		#region BaseDao Abstract Members

		/// <summary>
		/// Gets the stored procedure name for all Insert operations.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { return "adminLead_AddLeadFieldOption"; }
		}

		/// <summary>
		/// Gets the stored procedure name for all Select operations.
		/// </summary>
		protected override string SelectStoredProcedureName
		{
			get { return "publicLead_GetLeadFieldOptionDetail"; }
		}

		/// <summary>
		/// Gets the stored procedure name for Update operations.
		/// </summary>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminLead_UpdateLeadFieldOption"; }
		}

		/// <summary>
		/// Gets the stored procedure name for Delete operations.
		/// </summary>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminLead_DeleteLeadFieldOption"; }
		}

		/// <summary>
		/// Populates the LeadFieldOption object passed from the <see cref="NullableDataReader"/> object passed.
		/// </summary>
		/// <param name="reader">NullableDataReader for the LeadFieldOption object.</param>
		/// <param name="entity">LeadFieldOption object to be populated from Database.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, LeadFieldOption entity)
		{
			// The base call runs first so the shared columns are set before the option-specific
			// ones.
			base.PopulateEntityFromReader(reader, entity);
			// Both ids are read as non-nullable integers, so the procedures must not return null
			// in these columns.
			entity.LeadFieldId = reader.GetInt32("lead_field_id");
			entity.FieldOptionId = reader.GetInt32("field_option_id");
		}

		/// <summary>
		/// Populates all the stored procedure parameters for Insert and Update operations.
		/// </summary>
		/// <param name="db">Database object for the operation.</param>
		/// <param name="command">DbCommand for the operation.</param>
		/// <param name="entity">LeadFieldOption object containing the information to be inserted into or to update the database.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, LeadFieldOption entity)
		{
			// Only the two link ids are sent, so the row is a plain link between a submitted field
			// value and a chosen option.
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "leadFieldId", DbType.Int32, entity.LeadFieldId);
			db.AddInParameter(command, "fieldOptionId", DbType.Int32, entity.FieldOptionId);
		}

		#endregion

		#region ILeadFieldOptionDao Members

		/// <summary>
		/// Get LeadFieldOption list by LeadFieldId.
		/// </summary>
		/// <param name="leadFieldId">LeadFieldId of the LeadFieldOption to fetch.</param>
		/// <returns>LeadFieldOptionCollection containing LeadFieldOption for LeadFieldId asked.</returns>
		public LeadFieldOptionCollection GetLeadFieldOptions(int leadFieldId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicLead_GetLeadFieldOptionList");
			database.AddInParameter(dbCommand, "leadFieldId", DbType.Int32, leadFieldId);

			// The result is empty, never null, when the field has no chosen options.
			LeadFieldOptionCollection fieldOptions = new LeadFieldOptionCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					LeadFieldOption fieldOption = new LeadFieldOption();
					PopulateEntityFromReader(reader, fieldOption);
					fieldOptions.Add(fieldOption);
				}
			}

			return fieldOptions;
		}

		/// <summary>
		/// Delete LeadFieldOption list by SiteId.
		/// </summary>
		/// <param name="siteId">SiteId of the LeadFieldOption to delete.</param>
		public void DeleteLeadFieldOptionListBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminLead_DeleteLeadFieldOptionBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Deletes option rows for one public user; it is a separate call from the field value
		/// delete, and callers choose the order.
		/// </summary>
		public void DeleteLeadFieldOptionListByPublicUserId(int publicUserId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminLead_DeleteLeadFieldOptionByPublicUserIdList");
			database.AddInParameter(dbCommand, "publicUserId", DbType.Int32, publicUserId);
			database.ExecuteNonQuery(dbCommand);
		}

		#endregion
	}
}
