/*
 * Maps application messages between the database and ApplicationMessage entities through stored
 * procedures run with Enterprise Library's Database class. BaseDao<ApplicationMessage> gets its
 * procedure names and its row and parameter mapping from the overrides here for single-entity
 * work. The interface methods build their own commands for per-site and per-user queries, deletes
 * and clears. Every read method wraps its result in a NullableDataReader and sends each row
 * through PopulateEntityFromReader, so all queries share one column mapping. Each call opens its
 * own Database from DatabaseFactory, and the class has no fields, so calls share no state.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Caching;
using MelraDex.Core.Interception;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Marks the DAO for interception by CachingInterceptor.
	/// </summary>
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class ApplicationMessageDao : BaseDao<ApplicationMessage>, IApplicationMessageDao
	{
		#region Base overrides
		protected override string DeleteStoredProcedureName
		{
			get { return "adminPlatform_DeleteApplicationMessage"; }
		}

		protected override string InsertStoredProcedureName
		{
			get { return "adminPlatform_AddApplicationMessage"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdateApplicationMessage"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicPlatform_GetApplicationMessageDetail"; }
		}

		/// <param name="reader">NullableDataReader object.</param>
		/// <param name="entity">ApplicationMessage object.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, ApplicationMessage entity)
		{
			//Base class called first
			base.PopulateEntityFromReader(reader, entity);
			entity.SiteId = reader.GetNullableInt32("site_id");
			// Integer codes are cast to the enums without a range check, so a stored number
			// outside ApplicationType or MessageType still yields an enum value with that number.
			entity.ApplicationType = (ApplicationType)reader.GetInt32("application_type");
			entity.MessageType = (MessageType)reader.GetInt32("message_type");
			entity.MessageText = reader.GetString("message_text");
			entity.Show = reader.GetBoolean("show");
			entity.StartDate = reader.GetNullableDateTime("start_date");
			entity.EndDate = reader.GetNullableDateTime("end_date");
		}

		/// <param name="db">Database object</param>
		/// <param name="command">DbCommand object.  Can be applied to SQL override.</param>
		/// <param name="entity">Entity object.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ApplicationMessage entity)
		{
			//Base class called first
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			// Enums go back as their integer codes, the inverse of the casts in
			// PopulateEntityFromReader, so a round trip keeps the same numbers.
			db.AddInParameter(command, "applicationType", DbType.Int32, (int)entity.ApplicationType);
			db.AddInParameter(command, "messageType", DbType.Int32, (int)entity.MessageType);
			db.AddInParameter(command, "messageText", DbType.String, entity.MessageText);
			db.AddInParameter(command, "show", DbType.Boolean, entity.Show);
			db.AddInParameter(command, "startDate", DbType.DateTime, entity.StartDate);
			db.AddInParameter(command, "endDate", DbType.DateTime, entity.EndDate);
		}
		#endregion

		#region IApplicationMessageDao Members

		/// <summary>
		/// Either argument may be null and is then sent to the procedure as a null parameter. An
		/// empty result set gives an empty collection, not null.
		/// </summary>
		public ApplicationMessageCollection GetApplicationMessages(int? siteId, ApplicationType? applicationType)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetApplicationMessages");
			// A nullable int can be passed straight through, so siteId needs no branch.
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			// The branch exists because a null ApplicationType? cannot be cast to int. A value
			// whose code is 2 sends 2; no value sends null.
			if (applicationType.HasValue)
			{
				database.AddInParameter(dbCommand, "applicationType", DbType.Int32, (int)applicationType.Value);
			}
			else
			{
				database.AddInParameter(dbCommand, "applicationType", DbType.Int32, null);
			}

			ApplicationMessageCollection applicationMessageCollection = new ApplicationMessageCollection();
			// The using block disposes the reader wrapper once every row has been added. Rows keep
			// the order the procedure returns them in.
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					ApplicationMessage applicationMessage = new ApplicationMessage();
					PopulateEntityFromReader(reader, applicationMessage);
					applicationMessageCollection.Add(applicationMessage);
				}
			}

			return applicationMessageCollection;
		}

		/// <summary>
		/// Uses the same row mapping as GetApplicationMessages, one entity per returned row.
		/// </summary>
		public ApplicationMessageCollection GetUserApplicationMessagesToBeShown(int userId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetUserApplicationMessagesToBeShown");
			database.AddInParameter(dbCommand, "userId", DbType.Int32, userId);

			ApplicationMessageCollection applicationMessageCollection = new ApplicationMessageCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					ApplicationMessage applicationMessage = new ApplicationMessage();
					PopulateEntityFromReader(reader, applicationMessage);
					applicationMessageCollection.Add(applicationMessage);
				}
			}

			return applicationMessageCollection;
		}

		/// <summary>
		/// Removes the site's messages in one call. The affected-row count from ExecuteNonQuery is
		/// discarded, so callers cannot tell how many rows went.
		/// </summary>
		public void DeleteApplicationMessagesForSite(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeleteApplicationMessagesForSite");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Runs the per-user clear procedure and, as in DeleteApplicationMessagesForSite, discards
		/// the affected-row count.
		/// </summary>
		public void ClearApplicationMessagesForUser(int userId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_ClearApplicationMessagesForUser");
			database.AddInParameter(dbCommand, "userId", DbType.Int32, userId);

			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Maps rows just like GetUserApplicationMessagesToBeShown but runs a separate procedure,
		/// so which rows come back is decided there, not here.
		/// </summary>
		public ApplicationMessageCollection GetUserApplicationMessages(int userId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetUserApplicationMessages");
			database.AddInParameter(dbCommand, "userId", DbType.Int32, userId);

			ApplicationMessageCollection applicationMessageCollection = new ApplicationMessageCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					ApplicationMessage applicationMessage = new ApplicationMessage();
					PopulateEntityFromReader(reader, applicationMessage);
					applicationMessageCollection.Add(applicationMessage);
				}
			}

			return applicationMessageCollection;
		}
		#endregion
	}
}
