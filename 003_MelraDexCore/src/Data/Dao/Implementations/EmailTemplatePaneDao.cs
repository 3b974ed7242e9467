/*
 * Maps EmailTemplatePane rows, each linked to a template through email_template_id and holding a
 * pane string, to stored procedures. The overrides give BaseDao<EmailTemplatePane> its procedure
 * names and its column and parameter mapping. The public methods list the panes of one template
 * and delete panes either by template id or by site id. Every method builds its own database and
 * command, so nothing is shared between calls.
 */
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class EmailTemplatePaneDao : BaseDao<EmailTemplatePane>, IEmailTemplatePaneDao
	{
		#region Overrides of BaseDao<EmailTemplatePane>
		protected override string InsertStoredProcedureName
		{
			get { return "adminBulkEmail_AddEmailTemplatePane"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminBulkEmail_GetEmailTemplatePaneDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminBulkEmail_UpdateEmailTemplatePane"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminBulkEmail_DeleteEmailTemplatePane"; }
		}

		/// <summary>
		/// After the base columns, email_template_id and pane are read, so every pane procedure has
		/// to return both.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, EmailTemplatePane entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			entity.EmailTemplateId = reader.GetInt32("email_template_id");
			entity.Pane = reader.GetString("pane");
		}

		/// <summary>
		/// The base parameters come first; emailTemplateId and pane are added to the same command.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, EmailTemplatePane entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "emailTemplateId", System.Data.DbType.Int32, entity.EmailTemplateId);
			db.AddInParameter(command, "pane", System.Data.DbType.String, entity.Pane);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// A template without panes yields an empty collection; the panes keep the order in which
		/// the procedure returns them.
		/// </summary>
		public EmailTemplatePaneCollection GetEmailTemplatePanes(int emailTemplateId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminBulkEmail_GetEmailTemplatePaneByEmailTemplateIdList");

			db.AddInParameter(dbCommand, "emailTemplateId", System.Data.DbType.Int32, emailTemplateId);

			EmailTemplatePaneCollection c = new EmailTemplatePaneCollection();

			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					EmailTemplatePane entity = new EmailTemplatePane();
					PopulateEntityFromReader(reader, entity);
					c.Add(entity);
				}
			}

			return c;
		}

		/// <summary>
		/// Deletes by template id and returns nothing, so no row count is available to the caller.
		/// </summary>
		public void DeleteEmailTemplatePanes(int emailTemplateId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminBulkEmail_DeleteEmailTemplatePaneByEmailTemplateIdList");

			db.AddInParameter(dbCommand, "emailTemplateId", System.Data.DbType.Int32, emailTemplateId);

			db.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// The same kind of delete, but the procedure is given a siteId instead of a template id.
		/// </summary>
		public void DeleteEmailTemplatePanesBySiteId(int siteId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminBulkEmail_DeleteEmailTemplatePaneBySiteIdList");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);

			db.ExecuteNonQuery(dbCommand);
		}
		#endregion
	}
}
