/*
 * Stores and reads campaign log entries through stored procedures. Each entry holds a campaign id,
 * event, severity, provider id, status, message and timestamp. The procedure names and the two
 * populate methods give BaseDao<CampaignLog> its single-row work, while the public methods run
 * list reads and bulk deletes of their own. Both list reads build a new entity per reader row and
 * pass it through PopulateEntityFromReader, so every procedure's result set must carry the columns
 * that method reads.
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
	public class CampaignLogDao : BaseDao<CampaignLog>, ICampaignLogDao
	{
		#region Implement BaseDao
		protected override string InsertStoredProcedureName
		{
			get { return "adminBulkEmail_AddCampaignLog"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicBulkEmail_GetCampaignLogDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminBulkEmail_UpdateCampaignLog"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminBulkEmail_DeleteCampaignLog"; }
		}

		/// <summary>
		/// Status is stored as an integer and cast to the CampaignStatus enum. A number with no
		/// named member still casts without error and yields an unnamed enum value.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignLog entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			entity.CampaignId = reader.GetInt32("campaign_id");
			entity.Event = reader.GetString("event");
			entity.Severity = reader.GetString("severity");
			entity.ProviderId = reader.GetString("provider_id");
			entity.Status = (CampaignStatus)reader.GetInt32("status");			
			entity.Message = reader.GetString("message");
			entity.Timestamp = reader.GetDateTime("timestamp");					
		}

		/// <summary>
		/// Writes status back as its integer value, the inverse of the cast used when reading, so
		/// the enum's numbers must match what the database stores.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, CampaignLog entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "campaignId", DbType.Int32, entity.CampaignId);
			db.AddInParameter(command, "event", DbType.String, entity.Event);
			db.AddInParameter(command, "severity", DbType.String, entity.Severity);
			db.AddInParameter(command, "providerId", DbType.String, entity.ProviderId);
			db.AddInParameter(command, "status", DbType.Int32, (int) entity.Status);
			db.AddInParameter(command, "message", DbType.String, entity.Message);
			db.AddInParameter(command, "timestamp", DbType.DateTime, entity.Timestamp);			
		}
		#endregion
		#region Read
		/// <summary>
		/// Returns all log entries for one campaign in the order the procedure returns them. A
		/// campaign with no entries gives an empty collection.
		/// </summary>
		public CampaignLogCollection GetCampaignLogsByCampaignId(int campaignId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicBulkEmail_GetCampaignLogsByCampaignIdList");
			database.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);

			var entityCollection = new CampaignLogCollection();
			using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (dataReader.Read())
				{
					CampaignLog entity = new CampaignLog();
					this.PopulateEntityFromReader(dataReader, entity);
					entityCollection.Add(entity);
				}
			}
			return entityCollection;
		}

		/// <summary>
		/// Severity is passed as a string and the procedure does the filtering, so the value must
		/// match the stored severity text exactly as the procedure compares it.
		/// </summary>
		public CampaignLogCollection GetCampaignLogsByCampaignIdAndSeverity(int campaignId, string severity)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicBulkEmail_GetCampaignLogsByCampaignIdAndSeverityList");
			database.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);
			database.AddInParameter(dbCommand, "severity", DbType.String, severity);

			var entityCollection = new CampaignLogCollection();
			using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (dataReader.Read())
				{
					CampaignLog entity = new CampaignLog();
					this.PopulateEntityFromReader(dataReader, entity);
					entityCollection.Add(entity);
				}
			}
			return entityCollection;
		}
		#endregion
		#region Remove
		/// <summary>
		/// Removes every log entry for one campaign in a single call and returns no count.
		/// </summary>
		public void DeleteCampaignLogsByCampaignId(int campaignId)
		{
			var database = DatabaseFactory.CreateDatabase();
			var dbCommand = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignLogsByCampaignIdList");
			database.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);
			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Removes log entries for every campaign of a site in one call, the site-wide counterpart
		/// of the campaign delete above.
		/// </summary>
		public void DeleteCampaignLogsBySiteId(int siteId)
		{
			var database = DatabaseFactory.CreateDatabase();
			var dbCommand = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignLogsBySiteIdList");
			
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

			database.ExecuteNonQuery(dbCommand);
		}
		#endregion

	}	
}
