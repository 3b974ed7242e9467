/*
 * Reads and writes campaign recipient data through stored procedures, using one pattern in every
 * method. Each method asks the Enterprise Library for the default configured database, builds a
 * stored procedure command, adds typed parameters, and then either runs the command for its side
 * effect or reads rows. Every CampaignRecipient built from a row goes through
 * PopulateEntityFromReader, so a column mapping is changed in one place. Paged reads get their
 * total count back through an output parameter, and that value is read only after the reader is
 * closed. Two methods send SQL text produced by BulkEmailSegmentationQueryBuilder to a generic
 * execution procedure instead of a named one.
 */
using System;
using System.Data.Common;
using System.Text;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.SqlClient;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Holds no fields of its own, so each call stands alone and opens its own database and
	/// command.
	/// </summary>
	public class CampaignRecipientDao : BaseDao<CampaignRecipient>, ICampaignRecipientDao
{

	#region IDao implementation

	/// <summary>
	/// These four names are the overrides of BaseDao&lt;CampaignRecipient&gt; for the single-entity
	/// insert, select, update and delete procedures.
	/// </summary>
	protected override string InsertStoredProcedureName
	{
		get { return "adminBulkEmail_AddCampaignRecipient"; }
	}

	protected override string SelectStoredProcedureName
	{
		get { return "publicBulkEmail_GetCampaignRecipientDetail"; }
	}

	protected override string UpdateStoredProcedureName
	{
		get { return "adminBulkEmail_UpdateCampaignRecipient"; }
	}

	protected override string DeleteStoredProcedureName
	{
		get { return "adminBulkEmail_DeleteCampaignRecipient"; }
	}

	/// <summary>
	/// The base mapping runs first and this one then reads the recipient columns. The status column
	/// is read as an int and cast straight to CampaignRecipientStatus, so a stored number with no
	/// matching enum member still becomes that numeric enum value and does not throw.
	/// </summary>
	protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignRecipient entity)
	{
		base.PopulateEntityFromReader(reader, entity);
		entity.CampaignId = reader.GetInt32("campaign_id");
		entity.SiteId = reader.GetInt32("site_id");
		entity.Email = reader.GetString("email");
		entity.Name = reader.GetString("recipient_name");
		entity.Status = (CampaignRecipientStatus)reader.GetInt32("status");
	}

	/// <summary>
	/// The base parameters are added before the recipient ones. The parameter names here
	/// ("campaignId", "recipientName" and so on) must match the stored procedure parameters, and
	/// they differ from the column names read back in PopulateEntityFromReader.
	/// </summary>
	protected override void PopulateParametersFromEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbCommand command, CampaignRecipient entity)
	{
		base.PopulateParametersFromEntity(db, command, entity);
		db.AddInParameter(command, "campaignId", DbType.Int32, entity.CampaignId);
		db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
		db.AddInParameter(command, "email", DbType.String, entity.Email);
		db.AddInParameter(command, "recipientName", DbType.String, entity.Name);
		db.AddInParameter(command, "status", DbType.Int32, entity.Status);
	}
	#endregion

	#region ICampaignRecipientDao implementation

	/// <summary>
	/// Returns an empty collection, never null, when the procedure yields no rows.
	/// </summary>
	public CampaignRecipientCollection GetCampaignRecipientsByCampaignId(int campaignId)
	{
		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetCampaignRecipientsByCampaignIdList");
		db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);
		CampaignRecipientCollection campaignRecipients = new CampaignRecipientCollection();
		// The using block disposes the reader, and the command's connection with it, even if
		// mapping a row throws.
		using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
		{
			while (reader.Read())
			{
				var item = new CampaignRecipient();
				this.PopulateEntityFromReader(reader, item);
				campaignRecipients.Add(item);
			}
		}

		return campaignRecipients;
	}

	/// <summary>
	/// The startIndex and endIndex values and the statuses string go to the procedure unchanged.
	/// This method does no range checking or parsing of them.
	/// </summary>
	public CampaignRecipientCollection GetCampaignRecipientsWithPaging(int campaignId, string statuses, int startIndex, int endIndex)
	{
		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetCampaignRecipientsWithPagingList");
		db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);
		db.AddInParameter(dbCommand, "statuses", DbType.String, statuses);
		db.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
		db.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
		// The 0 is the size argument of the output parameter. The procedure fills in the value.
		db.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 0);

		var campaignRecipients = new CampaignRecipientCollection();
		using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
		{
			while (reader.Read())
			{
				var item = new CampaignRecipient();
				this.PopulateEntityFromReader(reader, item);
				campaignRecipients.Add(item);
			}
		}
		// Output parameter values are only filled in once the data reader has been closed, so this
		// read has to come after the using block. The procedure must set totalCount, because a
		// DBNull value makes the unboxing cast throw.
		campaignRecipients.TotalCount = (int)db.GetParameterValue(dbCommand, "totalCount");

		return campaignRecipients;
	}
	/// <summary>
	/// Follows the same paged pattern as GetCampaignRecipientsWithPaging, but filters on a link
	/// string instead of a statuses string.
	/// </summary>
	public CampaignRecipientCollection GetClickedCampaignRecipients(int campaignId, string link, int startIndex, int endIndex)
	{
		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetClickedCampaignRecipientsWithPagingList");
		db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);
		db.AddInParameter(dbCommand, "link", DbType.String, link);
		db.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
		db.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
		db.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 0);

		var campaignRecipients = new CampaignRecipientCollection();
		using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
		{
			while (reader.Read())
			{
				var item = new CampaignRecipient();
				this.PopulateEntityFromReader(reader, item);
				campaignRecipients.Add(item);
			}
		}
		campaignRecipients.TotalCount = (int)db.GetParameterValue(dbCommand, "totalCount");

		return campaignRecipients;
	}

	public CampaignRecipientCollection GetCampaignRecipientsByEmail(string email)
	{
		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetCampaignRecipientsByEmailList");
		db.AddInParameter(dbCommand, "email", DbType.String, email);
		CampaignRecipientCollection campaignRecipients = new CampaignRecipientCollection();
		using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
		{
			while (reader.Read())
			{
				var item = new CampaignRecipient();
				this.PopulateEntityFromReader(reader, item);
				campaignRecipients.Add(item);
			}
		}

		return campaignRecipients;
	}

	/// <summary>
	/// The enum is cast to int explicitly before it is bound, so the parameter carries the numeric
	/// status value.
	/// </summary>
	public CampaignRecipientCollection GetCampaignRecipientsForCampaigns(CampaignStatus status, int siteId)
	{
		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetCampaignRecipientsForCampaignsList");
		db.AddInParameter(dbCommand, "campaignStatus", DbType.Int32, (int)status);
		db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

		var campaignRecipients = new CampaignRecipientCollection();
		using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
		{
			while (reader.Read())
			{
				var item = new CampaignRecipient();
				this.PopulateEntityFromReader(reader, item);
				campaignRecipients.Add(item);
			}
		}

		return campaignRecipients;
	}

	/// <summary>
	/// Takes paging bounds but adds no totalCount output, so the returned collection's TotalCount
	/// is never set here.
	/// </summary>
	public CampaignRecipientCollection GetCampaignRecipientsForRelatedCampaigns(int siteId, int campaignId, int startIndex, int endIndex)
	{
		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetCampaignRecipientsForRelatedCampaignsList");
		db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
		db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);
		db.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
		db.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);

		var campaignRecipients = new CampaignRecipientCollection();
		using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
		{
			while (reader.Read())
			{
				var item = new CampaignRecipient();
				this.PopulateEntityFromReader(reader, item);
				campaignRecipients.Add(item);
			}
		}

		return campaignRecipients;
	}

	/// <summary>
	/// ExecuteNonQuery's affected-row count is discarded, so callers cannot tell whether any rows
	/// were deleted.
	/// </summary>
	public void DeleteCampaignRecipientsBySiteId(int siteId)
	{
		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignRecipientsBySiteIdList");
		db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
		db.ExecuteNonQuery(dbCommand);
	}

	public void DeleteCampaignRecipientsForCampaign(int campaignId)
	{
		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignRecipientsByCampaignIdList");
		db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);
		db.ExecuteNonQuery(dbCommand);
	}

	public CampaignRecipientCollection GetCampaignRecipientsByStatus(CampaignRecipientStatus status)
	{
		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetCampaignRecipientsByStatusList");
		// The enum value is passed boxed under DbType.Int32, and the provider converts it when the
		// command runs.
		db.AddInParameter(dbCommand, "status", DbType.Int32, status);

		var campaignRecipients = new CampaignRecipientCollection();
		using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
		{
			while (reader.Read())
			{
				var item = new CampaignRecipient();
				this.PopulateEntityFromReader(reader, item);
				campaignRecipients.Add(item);
			}
		}

		return campaignRecipients;
	}

	/// <summary>
	/// The SQL comes from BulkEmailSegmentationQueryBuilder, not from a fixed procedure. It is
	/// passed as the "query" string to publicPlatform_executeSql, and nothing is read back.
	/// </summary>
	public void SaveCampaignRecipients(CampaignSegmentInformation campaignSegmentInformation)
	{
		var queryBuilder = new BulkEmailSegmentationQueryBuilder();
		var query = queryBuilder.GenerateSaveCampaignRecipientsQuery(campaignSegmentInformation);

		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_executeSql");
		db.AddInParameter(dbCommand, "query", DbType.String, query);
		// CommandTimeout is in seconds, so 1200 allows up to 20 minutes, well above the default.
		dbCommand.CommandTimeout = 1200;
		db.ExecuteNonQuery(dbCommand);
	}

	/// <summary>
	/// Builds a paged, searchable preview query from the segment information and runs it through
	/// publicPlatform_ExecuteSqlWithTotalCount with a 300-second (5-minute) timeout. Only the email
	/// column of each row is kept.
	/// </summary>
	public StringEntityCollection GetCampaignRecipientsPreview(CampaignSegmentInformation campaignSegmentInformation, int startIndex, int endIndex, string searchText)
	{
		var queryBuilder = new BulkEmailSegmentationQueryBuilder();
		var query = queryBuilder.GenerateCampaignRecipientsPreviewQuery(campaignSegmentInformation, startIndex, endIndex, searchText);

		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
		dbCommand.CommandTimeout = 300;
		db.AddInParameter(dbCommand, "query", DbType.String, query);
		// The last argument is the size, sizeof(Int32), which is 4.
		db.AddOutParameter(dbCommand, "totalCount", DbType.Int32, sizeof(Int32));

		var emails = new StringEntityCollection();
		using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
		{
			while (reader.Read())
			{
				// Each row adds a plain string, not a CampaignRecipient, so the query must return
				// a column named "email".
				emails.Add(reader.GetString("email"));
			}
		}
		emails.TotalCount = (int)db.GetParameterValue(dbCommand, "totalCount");
		return emails;
	}

	/// <summary>
	/// Reads at most the first row. It returns null when there is no match, and any further rows
	/// are ignored.
	/// </summary>
	public CampaignRecipient GetCampaignRecipientsByEmailCampaignId(int campaignId, string email)
	{
		Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
		DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetCampaignRecipientsByEmailCampaignId");
		db.AddInParameter(dbCommand, "email", DbType.String, email);
		db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);

		CampaignRecipient campaignRecipient = null;
		using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
		{
			if (reader.Read())
			{
				campaignRecipient = new CampaignRecipient();
				this.PopulateEntityFromReader(reader, campaignRecipient);
			}
		}

		return campaignRecipient;
	}

	#endregion
}
}
