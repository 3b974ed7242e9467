using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Used to access, create, update and delete campaign users.
	/// </summary>
	public sealed class CampaignUserDao : BaseDao<CampaignUser>, ICampaignUserDao
	{
		#region Constants
		/* No constants */
		#endregion

		#region Protected Properties
		/// <summary>
		/// Gets the name of insert stored procedure.
		/// </summary>
		/// <value>The name of insert stored procedure.</value>
		protected override string InsertStoredProcedureName
		{
			get { return "adminBulkEmail_AddCampaignUser"; }
		}

		/// <summary>
		/// Gets the name of select stored procedure.
		/// </summary>
		/// <value>The name of select stored procedure.</value>
		protected override string SelectStoredProcedureName
		{
			get { return "adminBulkEmail_GetCampaignUserDetail"; }
		}

		/// <summary>
		/// Gets the name of update stored procedure.
		/// </summary>
		/// <value>The name of update stored procedure.</value>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminBulkEmail_UpdateCampaignUser"; }
		}

		/// <summary>
		/// Gets the name of delete stored procedure.
		/// </summary>
		/// <value>The name of delete stored procedure.</value>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminBulkEmail_DeleteCampaignUser"; }
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Populates the parameters from the entity.
		/// </summary>
		/// <param name="db">The database containing the stored procedures.</param>
		/// <param name="command">The command used to access the database.</param>
		/// <param name="entity">The entity to pull the values from.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, CampaignUser entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			// These parameter names must match the stored procedure parameters. The base class
			// adds its own shared parameters first.
			db.AddInParameter(command, "campaignId", DbType.Int32, entity.CampaignId);
			db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);

		}

		/// <summary>
		/// Populates the fields of the entity from a reader.
		/// </summary>
		/// <param name="reader">The collection of data to populate the entity from.</param>
		/// <param name="entity">The entity to populate.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignUser entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.CampaignId = reader.GetInt32("campaign_id");
			entity.UserId = reader.GetInt32("user_id");
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Deletes the campaign users.
		/// </summary>
		/// <param name="siteId">Site Identifier</param>
		public void DeleteCampaignUsers(int siteId)
		{
			// Removes every campaign user for the site in a single stored procedure call.
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignUserBySiteIdList");
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);
			db.ExecuteNonQuery(command);
		}

		/// <summary>
		/// Retrieves the campaign user with the specified ids.
		/// </summary>
		/// <param name="campaignId">The id of campaign to retrieve.</param>
		/// <param name="userId">The id of user to retrieve.</param>
		/// <returns>The campaign user with the specified ids.</returns>
		public CampaignUser GetCampaignUser(int campaignId, int userId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminBulkEmail_GetCampaignUserByCampaignIdUserIdDetail");

			db.AddInParameter(command, "campaignId", DbType.Int32, campaignId);
			db.AddInParameter(command, "userId", DbType.Int32, userId);

			// Returns null when no row matches. When several rows match, only the first is used.
			CampaignUser entity = null;

			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				if (reader.Read())
				{
					entity = new CampaignUser();
					this.PopulateEntityFromReader(reader, entity);
				}
			}

			return entity;
		}

		/// <summary>
		/// Retrieves the campaign users.
		/// </summary>
		/// <param name="campaignId">campaign unique identifier.</param>
		/// <returns>
		/// Returns the campaign user with all the attributes.
		/// </returns>
		public CampaignUserCollection GetCampaignUsers(int campaignId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminBulkEmail_GetCampaignUserByCampaignIdList");

			db.AddInParameter(command, "campaignId", DbType.Int32, campaignId);

			// When the campaign has no users, an empty collection is returned, never null.
			var entityList = new CampaignUserCollection();

			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var campaignUser = new CampaignUser();
					this.PopulateEntityFromReader(reader, campaignUser);
					entityList.Add(campaignUser);
				}
			}

			return entityList;
		}

		/// <summary>
		/// Deletes the campaign user.
		/// </summary>
		/// <param name="campaignId">Campaign Identifier</param>
		public void DeleteCampaignUser(int campaignId)
		{
			// Despite the singular name, this deletes all users of the campaign, not just one.
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignUserByCampaignIdList");
			db.AddInParameter(command, "campaignId", DbType.Int32, campaignId);
			db.ExecuteNonQuery(command);
		}

		/// <summary>
		/// Deletes the campaign user by user identifier.
		/// </summary>
		/// <param name="userId">User identifier.</param>
		public void DeleteCampaignUserByUserId(int userId)
		{
			// Removes this user from every campaign they belong to.
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignUserByUserId");
			db.AddInParameter(command, "userId", DbType.Int32, userId);
			db.ExecuteNonQuery(command);
		}
		#endregion
	}
}
