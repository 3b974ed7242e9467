using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Used to create, update, select, and delete advertisement types
	/// </summary>
	public sealed class AdvertisementTypeDao : BaseDao<AdvertisementType>, IAdvertisementTypeDao
	{
		#region Constants
		/* No Constants are available. */
		#endregion

		#region Protected Properties
		/// <summary>
		/// Gets the name of select stored procedure.
		/// </summary>
		/// <value>The name of select stored procedure.</value>
		protected override string SelectStoredProcedureName
		{
			get { return "adminAdvertisement_GetAdvertisementTypeDetail"; }
		}

		/// <summary>
		/// Gets the name of insert stored procedure.
		/// </summary>
		/// <value>The name of insert stored procedure.</value>
		protected override string InsertStoredProcedureName
		{
			get { return "adminAdvertisement_AddAdvertisementType"; }
		}

		/// <summary>
		/// Gets the name of update stored procedure.
		/// </summary>
		/// <value>The name of update stored procedure.</value>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminAdvertisement_UpdateAdvertisementType"; }
		}

		/// <summary>
		/// Gets the name of delete stored procedure.
		/// </summary>
		/// <value>The name of delete stored procedure.</value>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminAdvertisement_DeleteAdvertisementType"; }
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Populates the entity from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="entity">The entity.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, AdvertisementType entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.AdvertisementTypeName = reader.GetString("advertisement_type_name");
			entity.SiteId = reader.GetInt32("site_id");
			entity.Height = reader.GetInt32("height");
			entity.Width = reader.GetInt32("width");
		}

		/// <summary>
		/// Populates the parameters from entity.
		/// </summary>
		/// <param name="db">The database.</param>
		/// <param name="command">The command.</param>
		/// <param name="entity">The entity.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, AdvertisementType entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			// The parameter name "advertisementType" carries the type name string, not an id.
			db.AddInParameter(command, "advertisementType", DbType.String, entity.AdvertisementTypeName);
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "height", DbType.Int32, entity.Height);
			db.AddInParameter(command, "width", DbType.Int32, entity.Width);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Gets the advertisement type list.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <returns>The advertisement types of the site.</returns>
		public AdvertisementTypeCollection GetAdvertisementTypeList(int siteId)
		{
			// Only the site id is sent, and an empty result gives an empty collection.
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminAdvertisement_GetAdvertisementTypeList");

			db.AddInParameter(command, "siteId", DbType.Int32, siteId);


			AdvertisementTypeCollection entityList = new AdvertisementTypeCollection();

			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var entity = new AdvertisementType();
					this.PopulateEntityFromReader(reader, entity);
					entityList.Add(entity);
				}
			}

			return entityList;
		}

		/// <summary>
		/// Deletes the advertisement type list by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteAdvertisementTypeListBySiteId(int siteId)
		{
			// Deletes all advertisement types for the site. Slots that refer to these types are
			// handled by DeleteAdvertisementSlotListBySiteId.
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminPlatform_DeleteAdvertisementTypeBySiteIdList");
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);
			db.ExecuteNonQuery(command);
		}
		#endregion
	}
}
