/*
 * Persists the click URLs recorded for campaign recipients, each pairing a recipient id with a URL
 * string, through stored procedures. The overridden names and populate methods give
 * BaseDao<CampaignRecipientClickUrl> its single-row procedures and column mapping.
 * GetClickUrlsForRecipient reuses that mapping for a list read, and the two delete methods clear
 * URLs by site or by campaign.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class CampaignRecipientClickUrlDao : BaseDao<CampaignRecipientClickUrl>, ICampaignRecipientClickUrlDao
	{
		#region Implement BaseDao
		protected override string InsertStoredProcedureName
		{
			get { return "adminBulkEmail_AddCampaignRecipientClickUrl"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicBulkEmail_GetCampaignRecipientClickUrlDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminBulkEmail_UpdateCampaignRecipientClickUrl"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminBulkEmail_DeleteCampaignRecipientClickUrl"; }
		}

		/// <summary>
		/// Reads only the recipient id and URL beyond the base fields, so any procedure whose rows
		/// come through here must return both columns.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignRecipientClickUrl entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			entity.CampaignRecipientId = reader.GetInt32("campaign_recipient_id");
			entity.ClickUrl = reader.GetString("click_url");					
		}

		/// <summary>
		/// The parameter names campaignRecipientId and clickUrl must match the insert and update
		/// procedures exactly.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, CampaignRecipientClickUrl entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "campaignRecipientId", DbType.Int32, entity.CampaignRecipientId);
			db.AddInParameter(command, "clickUrl", DbType.String, entity.ClickUrl);			
		}
		#endregion
		#region Read

		/// <summary>
		/// Returns every URL stored for one recipient, one entity per row. A recipient with no rows
		/// gives an empty collection.
		/// </summary>
		public CampaignRecipientClickUrlCollection GetClickUrlsForRecipient(int campaignRecipientId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminBulkEmail_GetClickUrlsForRecipientList");

			database.AddInParameter(dbCommand, "campaignRecipientId", DbType.Int32, campaignRecipientId);

			var entityCollection = new CampaignRecipientClickUrlCollection();
			using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (dataReader.Read())
				{
					CampaignRecipientClickUrl entity = new CampaignRecipientClickUrl();
					this.PopulateEntityFromReader(dataReader, entity);
					entityCollection.Add(entity);
				}
			}
			return entityCollection;
		}
		#endregion
		#region Remove
		/// <summary>
		/// Clears the click URLs across a whole site in one call and returns nothing.
		/// </summary>
		public void DeleteClickUrlsForSite(int siteId)
		{
			var database = DatabaseFactory.CreateDatabase();
			var dbCommand = database.GetStoredProcCommand("adminBulkEmail_DeleteClickUrlsForSiteList");

			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
	  
			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Deletes by campaign id rather than recipient id, so every recipient of the campaign
		/// loses its stored URLs at once.
		/// </summary>
		public void DeleteRecipientClickUrlsByCampaignId(int campaignId)
		{
			var database = DatabaseFactory.CreateDatabase();
			var dbCommand = database.GetStoredProcCommand("adminBulkEmail_DeleteRecipientClickUrlsByCamaignIdList");

			database.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);

			database.ExecuteNonQuery(dbCommand);
		}
		#endregion

	}	
}
