/*
 * Maps EmailTemplate entities, whose rows carry a site id, a template name and the template text,
 * to stored procedures. The procedure-name and populate overrides serve the single-row operations
 * inherited from BaseDao<EmailTemplate>. The public methods read template lists by campaign type
 * or by site, optionally sorted, and delete every template of a site. Each reading method follows
 * the same path: create the configured default database, bind the filter parameters, execute a
 * reader and build one EmailTemplate per row through PopulateEntityFromReader. When no rows come
 * back, the result is an empty collection rather than null.
 */
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class EmailTemplateDao : BaseDao<EmailTemplate>, IEmailTemplateDao
	{
		#region Overrides of BaseDao<EmailTemplate>

		protected override string InsertStoredProcedureName
		{
			get { return "adminBulkEmail_AddEmailTemplate"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminBulkEmail_GetEmailTemplateDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminBulkEmail_UpdateEmailTemaplate"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminBulkEmail_DeleteEmailTemplate"; }
		}

		/// <summary>
		/// The base columns are read first, then site_id, template_name and template; every list
		/// procedure in this class feeds its rows through here, so each one has to return these
		/// three columns.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, EmailTemplate entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			entity.SiteId = reader.GetInt32("site_id");
			entity.TemplateName = reader.GetString("template_name");
			entity.Template = reader.GetString("template");
		}

		/// <summary>
		/// The base parameters are added before siteId, templateName and template, so one command
		/// carries both sets.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, EmailTemplate entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "siteId", System.Data.DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "templateName", System.Data.DbType.String, entity.TemplateName);
			db.AddInParameter(command, "template", System.Data.DbType.String, entity.Template);
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Filtering by campaign type happens inside the procedure; this method only passes
		/// campaignTypeId and maps whatever rows come back.
		/// </summary>
		public EmailTemplateCollection GetEmailTemplatesByCampaignTypeId(int campaignTypeId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminBulkEmail_GetEmailTemplatesByCampaignTypeIdList");

			db.AddInParameter(dbCommand, "campaignTypeId", System.Data.DbType.Int32, campaignTypeId);

			EmailTemplateCollection c = new EmailTemplateCollection();

			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					EmailTemplate entity = new EmailTemplate();
					PopulateEntityFromReader(reader, entity);
					c.Add(entity);
				}
			}

			return c;
		}

		public EmailTemplateCollection GetEmailTemplates(int siteId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminBulkEmail_GetEmailTemplateBySiteIdList");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);

			EmailTemplateCollection c = new EmailTemplateCollection();

			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					EmailTemplate entity = new EmailTemplate();
					PopulateEntityFromReader(reader, entity);
					c.Add(entity);
				}
			}

			return c;
		}

		/// <summary>
		/// sortBy and sortOrder are passed on unchanged as strings, so the accepted column names
		/// and directions are defined by the procedure. Rows are added in reader order, which keeps
		/// the procedure's sorting in the returned collection.
		/// </summary>
		public EmailTemplateCollection GetEmailTemplatesWithSorting(int siteId, string sortBy, string sortOrder)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminBulkEmail_GetEmailTemplateBySiteIdListWithSorting");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);
			db.AddInParameter(dbCommand, "sortBy", System.Data.DbType.String, sortBy);
			db.AddInParameter(dbCommand, "sortOrder", System.Data.DbType.String, sortOrder);

			EmailTemplateCollection c = new EmailTemplateCollection();

			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					EmailTemplate entity = new EmailTemplate();
					PopulateEntityFromReader(reader, entity);
					c.Add(entity);
				}
			}

			return c;
		}

		/// <summary>
		/// All templates of the site are removed in one call; nothing is returned, so the caller
		/// cannot tell how many rows were affected.
		/// </summary>
		public void DeleteEmailTemplateList(int siteId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminBulkEmail_DeleteEmailTemplateBySiteIdList");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);

			db.ExecuteNonQuery(dbCommand);
		}
		#endregion
	}
}
