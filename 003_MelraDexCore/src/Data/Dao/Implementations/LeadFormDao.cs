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
	/// Manage all interactions to the lead_form table.
	/// </summary>
	public sealed class LeadFormDao : BaseDao<LeadForm>, ILeadFormDao
	{
		#region BaseDao Abstract Members

		/// <summary>
		/// Gets the stored procedure name for all Insert operations.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { return "adminLead_AddLeadForm"; }
		}

		/// <summary>
		/// Gets the stored procedure name for all Select operations.
		/// </summary>
		protected override string SelectStoredProcedureName
		{
			get { return "publicLead_GetLeadFormDetail"; }
		}

		/// <summary>
		/// Gets the stored procedure name for Update operations.
		/// </summary>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminLead_UpdateLeadForm"; }
		}

		/// <summary>
		/// Gets the stored procedure name for Delete operations.
		/// </summary>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminLead_DeleteLeadForm"; }
		}

		/// <summary>
		/// Populates all the stored procedure parameters for Insert and Update operations.
		/// </summary>
		/// <param name="db">Database object for the operation.</param>
		/// <param name="command">DbCommand for the operation.</param>
		/// <param name="entity">LeadForm object containing the information to be inserted into or to update the database.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, LeadForm entity)
		{
			// Parameters are added by name, so their order here does not matter, but each name
			// must match the insert and update procedures.
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
			// The content type is sent as a nullable integer, unlike the enum used by the lookup
			// methods in this class.
			db.AddInParameter(command, "contentTypeId", DbType.Int32, entity.ContentTypeId);
			db.AddInParameter(command, "actionId", DbType.Int32, entity.ActionId);
			db.AddInParameter(command, "definition", DbType.String, entity.Definition);
			// The entity property names differ from the parameter names, for example ThankMsg is
			// sent as thankyouMessage.
			db.AddInParameter(command, "thankyouMessage", DbType.String, entity.ThankMsg);
			db.AddInParameter(command, "confirmationEmailSubject", DbType.String, entity.EmailSubject);
			db.AddInParameter(command, "confirmationEmailBody", DbType.String, entity.EmailBody);
			db.AddInParameter(command, "userLogged", DbType.Boolean, entity.IsForLoggedInUser);
			db.AddInParameter(command, "title", DbType.String, entity.Title);
			db.AddInParameter(command, "confirmationEmailTemplate", DbType.String, entity.ConfirmationEmailTemplate);
		}

		/// <summary>
		/// Populates the LeadForm object passed from the <see cref="NullableDataReader"/> object passed.
		/// </summary>
		/// <param name="reader">NullableDataReader for the LeadForm object.</param>
		/// <param name="entity">LeadForm object to be populated from Database.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, LeadForm entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			// The site, content, content type and action ids are nullable, so a form need not be
			// tied to any of them.
			entity.SiteId = reader.GetNullableInt32("site_id");
			entity.ContentId = reader.GetNullableInt32("content_id");
			entity.ContentTypeId = reader.GetNullableInt32("content_type_id");
			entity.ActionId = reader.GetNullableInt32("action_id");
			entity.Definition = reader.GetString("definition");
			entity.EmailBody = reader.GetString("confirmation_email_body");
			entity.EmailSubject = reader.GetString("confirmation_email_subject");
			// The column name thank_you_msg differs from the parameter name thankyouMessage used
			// when saving.
			entity.ThankMsg = reader.GetString("thank_you_msg");
			entity.IsForLoggedInUser = reader.GetBoolean("user_logged");
			entity.Title = reader.GetString("title");
			entity.ConfirmationEmailTemplate = reader.GetString("confirmation_email_template");
		}

		#endregion

		#region ILeadFormDao Members

		/// <summary>
		/// Get LeadForm list by ContentType and ContentId.
		/// </summary>
		/// <param name="contentType">ContentType of the LeadForm to fetch.</param>
		/// <param name="contentId">ContentId of the LeadForm to fetch.</param>
		/// <returns>LeadFormCollection containing LeadForm for ContentType and ContentId asked.</returns>
		public LeadFormCollection GetLeadForms(ContentType contentType, int contentId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminLead_GetLeadFormByContentTypeIdContentIdList");
			database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int) contentType);
			database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);

			// An empty collection is returned when nothing matches.
			LeadFormCollection leadForms = new LeadFormCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					LeadForm leadForm = new LeadForm();
					PopulateEntityFromReader(reader, leadForm);
					leadForms.Add(leadForm);
				}
			}

			return leadForms;
		}

		/// <summary>
		/// Get Lead form based on the parameters passed.
		/// </summary>
		/// <param name="leadTypeId">LeadTypeId, i.e. actionID in case of forms.</param>
		/// <param name="contentType">ContentTypeId of the LeadForm to fetch.</param>
		/// <param name="contentId">ContentId of the LeadForm to fetch.</param>
		/// <param name="logged">Users logged in status.</param>
		/// <returns>LeadForm populated</returns>
		public LeadForm GetLeadForm(int leadTypeId, ContentType contentType, int contentId, bool logged)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand =
				database.GetStoredProcCommand("publicLead_GetLeadFormByActionIdContentTypeContentIdDetail");
			// The lead type id is passed as the action id.
			database.AddInParameter(dbCommand, "actionId", DbType.Int32, leadTypeId);
			database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int) contentType);
			database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);
			// The logged-in flag is part of the lookup, so separate forms can be kept for
			// signed-in and anonymous users.
			database.AddInParameter(dbCommand, "userLogged", DbType.Boolean, logged);

			LeadForm leadForm = null;

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				// Only the first row is read; any further rows are ignored, and null is returned
				// when no row matches.
				if (reader.Read())
				{
					leadForm = new LeadForm();
					PopulateEntityFromReader(reader, leadForm);
				}
			}

			return leadForm;
		}

		/// <summary>
		/// Get Application Lead form for the user logged in or not.
		/// </summary>
		/// <param name="isForLoggedInUser">Users logged in status.</param>
		/// <returns>LeadForm populated</returns>
		public LeadForm GetApplicationLeadForm(bool isForLoggedInUser)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicLead_GetApplicationLeadForm");
			// The only filter is the logged-in flag, so at most one application form is used for
			// each state.
			database.AddInParameter(dbCommand, "userLogged", DbType.Boolean, isForLoggedInUser);

			LeadForm leadForm = null;

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				// Returns null when no form exists for that state, so callers must check for null.
				if (reader.Read())
				{
					leadForm = new LeadForm();
					PopulateEntityFromReader(reader, leadForm);
				}
			}

			return leadForm;
		}

		/// <summary>
		/// Delete LeadForm list by SiteId.
		/// </summary>
		/// <param name="siteId">SiteId of the LeadForm to delete.</param>
		public void DeleteLeadFormListBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminLead_DeleteLeadFormBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(dbCommand);
		}

		#endregion
	}
}
