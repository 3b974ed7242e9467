/*
 * Stores one set of lead-delivery mail settings per site: sender name and address, subject, body
 * text and SMTP server. The overrides give BaseDao the procedure names and the field-to-column
 * mapping for single rows. The two public methods look up a site's settings and delete them by
 * site id.
 */
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class LeadDeployDataDao : BaseDao<LeadDeployData>, ILeadDeployDataDao
	{
		protected override string InsertStoredProcedureName
		{
			get { return "adminLead_AddLeadDeployData"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminLead_GetLeadDeployDataDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminLead_UpdateLeadDeployData"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminLead_DeleteLeadDeployData"; }
		}

		/// <summary>
		/// Most column names match the property in snake_case, but Body is read from body_text, so
		/// a change to that column must be made here as well.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, LeadDeployData entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.SiteId = reader.GetInt32("site_id");
			entity.FromName = reader.GetString("from_name");
			entity.FromEmail = reader.GetString("from_email");
			entity.Subject = reader.GetString("subject");
			entity.Body = reader.GetString("body_text");
			entity.SmtpServer = reader.GetString("smtp_server");
		}

		/// <summary>
		/// Calls the base first, then adds the site and mail fields; the body is sent under the
		/// parameter name body, although it is read back from the body_text column.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, LeadDeployData entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "fromName", DbType.String, entity.FromName);
			db.AddInParameter(command, "fromEmail", DbType.String, entity.FromEmail);
			db.AddInParameter(command, "subject", DbType.String, entity.Subject);
			db.AddInParameter(command, "body", DbType.String, entity.Body);
			db.AddInParameter(command, "smtpServer", DbType.String, entity.SmtpServer);
		}

        /// <summary>
        /// Gets the lead deploy data row for the given site from the database
        /// </summary>
        /// <param name="siteId">The unique id of the site</param>
        /// <returns>LeadDeployData entity filled with the resulting row</returns>
		public LeadDeployData GetLeadDeployData(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("adminLead_GetLeadDeployDataBySiteIdDetail");
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);

			// Stays null when the site has no row, so callers receive null rather than an empty
			// entity.
			LeadDeployData data = null;

			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				// Uses if rather than while, so when several rows come back only the first is
				// mapped.
				if (reader.Read())
				{
					data = new LeadDeployData();
					PopulateEntityFromReader(reader, data);
				}
			}

			return data;
		}

        /// <summary>
        /// Deletes the lead deploy data rows for the given site
        /// </summary>
        /// <param name="siteId">The unique id of the site</param>
		public void DeleteLeadDeployDataListBySiteId(int siteId)
		{
			// Removes every deploy-data row for the site in one procedure call.
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("adminLead_DeleteLeadDeployDataBySiteIdList");
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);
			db.ExecuteNonQuery(command);
		}
	}
}
