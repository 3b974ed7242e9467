using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Used to create, update, select, and delete advertisement slots
	/// </summary>
	public sealed class AdvertisementSlotDao : BaseDao<AdvertisementSlot>, IAdvertisementSlotDao
	{
		#region Constants
		/* No Constants are available. */
		#endregion

		#region Protected Properties
		/// <summary>
		/// Gets the name of delete stored procedure.
		/// </summary>
		/// <value>The name of delete stored procedure.</value>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminAdvertisement_DeleteAdvertisementSlot"; }
		}

		/// <summary>
		/// Gets the name of insert stored procedure.
		/// </summary>
		/// <value>The name of insert stored procedure.</value>
		protected override string InsertStoredProcedureName
		{
			get { return "adminAdvertisement_AddAdvertisementSlot"; }
		}

		/// <summary>
		/// Gets the name of select stored procedure.
		/// </summary>
		/// <value>The name of select stored procedure.</value>
		protected override string SelectStoredProcedureName
		{
			get { return "adminAdvertisement_GetAdvertisementSlotDetail"; }
		}

		/// <summary>
		/// Gets the name of update stored procedure.
		/// </summary>
		/// <value>The name of update stored procedure.</value>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminAdvertisement_UpdateAdvertisementSlot"; }
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Populates the entity from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="entity">The entity.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, AdvertisementSlot entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.AdvertisementTypeId = reader.GetInt32("advertisement_type_id");
			entity.VendorId = reader.GetInt32("vendor_id");
			entity.UrlId = reader.GetInt32("url_id");
			entity.Description = reader.GetString("description");
			entity.StartDate = reader.GetDateTime("start_date");
			// An end date and impression target may be missing, so they are read as nullable.
			// Start date is required.
			entity.EndDate = reader.GetNullableDateTime("end_date");
			entity.ImpressionTarget = reader.GetNullableInt32("impression_target");
		}

		/// <summary>
		/// Populates the parameters from entity.
		/// </summary>
		/// <param name="db">The database.</param>
		/// <param name="command">The command.</param>
		/// <param name="entity">The entity.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, AdvertisementSlot entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			// Unlike the other DAOs here, these parameter names include the "@" prefix. Keep it
			// when adding parameters, so they match this class's convention.
			db.AddInParameter(command, "@advertisementTypeId", DbType.Int32, entity.AdvertisementTypeId);
			db.AddInParameter(command, "@vendorId", DbType.Int32, entity.VendorId);
			db.AddInParameter(command, "@urlId", DbType.Int32, entity.UrlId);
			db.AddInParameter(command, "@description", DbType.String, entity.Description);
			db.AddInParameter(command, "@startDate", DbType.DateTime, entity.StartDate);
			// A null EndDate or ImpressionTarget is passed as the parameter value as it is. How it
			// is sent depends on the Enterprise Library's handling of null.
			db.AddInParameter(command, "@endDate", DbType.DateTime, entity.EndDate);
			db.AddInParameter(command, "@impressionTarget", DbType.Int32, entity.ImpressionTarget);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Retrieves the advertisement slots with the specified type id.
		/// </summary>
		/// <param name="advertisementTypeId">The advertisementTypeId of the slot.</param>
		/// <returns>
		/// Returns all the <see cref="AdvertisementSlot"/> with the specified type.
		/// </returns>
		public AdvertisementSlotCollection GetAdvertisementSlotByAdvertisementType(int advertisementTypeId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminAdvertisement_GetAdvertisementSlotByAdvertisementType");

			db.AddInParameter(command, "advertisementTypeId", DbType.Int32, advertisementTypeId);

			AdvertisementSlotCollection entityList = new AdvertisementSlotCollection();

			// The slots are read in the order the stored procedure returns them. An empty result
			// gives an empty collection.
			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var entity = new AdvertisementSlot();
					this.PopulateEntityFromReader(reader, entity);
					entityList.Add(entity);
				}
			}

			return entityList;
		}

		/// <summary>
		/// Gets the advertisement slots by vendor.
		/// </summary>
		/// <param name="vendorId">The vendor identifier.</param>
		/// <returns>A collection of advertisement slots by vendor</returns>
		public AdvertisementSlotCollection GetAdvertisementSlotsByVendor(int vendorId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminAdvertisement_GetAdvertisementSlotByVendorId");

			db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

			AdvertisementSlotCollection entityList = new AdvertisementSlotCollection();

			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var entity = new AdvertisementSlot();
					this.PopulateEntityFromReader(reader, entity);
					entityList.Add(entity);
				}
			}

			return entityList;
		}

		/// <summary>
		/// Retrieves a random advertisement slots with the specified type id.
		/// </summary>
		/// <param name="advertisementTypeId">Advertisement type identifier.</param>
		/// <returns>Return the a random <see cref="AdvertisementSlot"/> with the specified type.</returns>
		public AdvertisementSlot GetRandomAdvertisementSlot(int advertisementTypeId)
		{
			var db = DatabaseFactory.CreateDatabase();
			// The random choice is made by the stored procedure. This method takes the first row,
			// or returns null when the type has no slots.
			var command = db.GetStoredProcCommand("publicAdvertisement_GetAdvertisementSlotByType");

			db.AddInParameter(command, "advertisementTypeId", DbType.Int32, advertisementTypeId);

			AdvertisementSlot entity = null;

			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				if (reader.Read())
				{
					entity = new AdvertisementSlot();
					this.PopulateEntityFromReader(reader, entity);
				}
			}

			return entity;
		}

		/// <summary>
		/// Deletes the advertisement slot list by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteAdvertisementSlotListBySiteId(int siteId)
		{
			// Deletes all advertisement slots for the site in one call.
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminPlatform_DeleteAdvertisementSlotBySiteIdList");
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);
			db.ExecuteNonQuery(command);
		}
		#endregion
	}
}
