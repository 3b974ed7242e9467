/*
 * Maps custom property rows to CustomProperty entities and runs the custom property procedures.
 * BaseDao drives the per-entity operations through the overridden names and populate methods. The
 * public methods add a delete for a whole site, a list for one site, and a list by explicit ids;
 * the last flattens a List<int> into a comma-separated string before calling its procedure.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// The attribute attaches CachingInterceptor to this DAO; none of the other DAOs in this group
	/// carry it.
	/// </summary>
	[Interceptor(typeof(CachingInterceptor))]
	public class CustomPropertyDao : BaseDao<CustomProperty>, ICustomPropertyDao
	{
		protected override string InsertStoredProcedureName
		{
			get { return "adminPlatform_AddCustomProperty"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminPlatform_GetCustomProperty"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdateCustomProperty"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminPlatform_DeleteCustomProperty"; }
		}

		/// <summary>
		/// Reads site_id, property_name, property_data_type and is_nullable after the base columns.
		/// Both list methods reuse this mapping, so their procedures must return these columns.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, CustomProperty entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			entity.SiteId = reader.GetInt32("site_id");
			entity.PropertyName = reader.GetString("property_name");
			entity.PropertyDataType = reader.GetString("property_data_type");
			entity.IsNullable = reader.GetBoolean("is_nullable");
		}

		protected override void PopulateParametersFromEntity(Database db, DbCommand command, CustomProperty entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "propertyName", DbType.String, entity.PropertyName);
			db.AddInParameter(command, "propertyDataType", DbType.String, entity.PropertyDataType);
			db.AddInParameter(command, "isNullable", DbType.Boolean, entity.IsNullable);
		}

		/// <summary>
		/// Removes the given site's custom properties in one procedure call, separate from the
		/// procedure named by DeleteStoredProcedureName.
		/// </summary>
		public void DeleteCustomProperty(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeleteCustomPropertyBySite");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

			database.ExecuteNonQuery(dbCommand);
		}

		public CustomPropertyCollection GetCustomPropertyCollection(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetCustomPropertyList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

			CustomPropertyCollection collection = new CustomPropertyCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					CustomProperty entity = new CustomProperty();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

		public CustomPropertyCollection GetCustomPropertyCollection(List<int> customPropertyIdList)
		{
			// Builds the id list by hand, writing a comma only before each id after the first, so
			// [3, 17, 42] yields "3,17,42". An empty list sends an empty string, and a null list
			// throws at the foreach.
			var ids = new System.Text.StringBuilder();

			foreach (int customPropertyId in customPropertyIdList)
			{
				if (ids.Length > 0)
				{
					ids.Append(",");
				}

				// Invariant culture keeps the digits and minus sign independent of the current
				// thread culture.
				ids.Append(customPropertyId.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			var database = DatabaseFactory.CreateDatabase();
			var dbCommand = database.GetStoredProcCommand("adminPlatform_GetCustomPropertyListByIdList");
			database.AddInParameter(dbCommand, "idList", DbType.String, ids.ToString());

			var collection = new CustomPropertyCollection();
			using (var reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					var entity = new CustomProperty();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}
	}
}
