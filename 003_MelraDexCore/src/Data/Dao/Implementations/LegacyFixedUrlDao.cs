#region Using Directives

using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Manage all interactions to the legacy_fixed_url table.
	/// </summary>
	public sealed class LegacyFixedUrlDao : BaseDao<LegacyFixedUrl>, ILegacyFixedUrlDao
	{
		#region BaseDao Abstract Members

		/// <summary>
		/// Gets the stored procedure name for all Insert operations.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { return "adminPlatform_AddLegacyFixedUrl"; }
		}

		/// <summary>
		/// Gets the stored procedure name for all Select operations.
		/// </summary>
		protected override string SelectStoredProcedureName
		{
			get { return "publicPlatform_GetLegacyFixedUrlDetail"; }
		}

		/// <summary>
		/// Gets the stored procedure name for Update operations.
		/// </summary>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdateLegacyFixedUrl"; }
		}

		/// <summary>
		/// Gets the stored procedure name for Delete operations.
		/// </summary>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminPlatform_DeleteLegacyFixedUrl"; }
		}

		/// <summary>
		/// Populates all the stored procedure parameters for Insert and Update operations.
		/// </summary>
		/// <param name="db">Database object for the operation.</param>
		/// <param name="command">DbCommand for the operation.</param>
		/// <param name="entity">LegacyFixedUrl object containing the information to be inserted into or to update the database.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, LegacyFixedUrl entity)
		{
			// The parameter name legacyFixedUrl maps to the LegacyUrl property.
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "fixedUrlId", DbType.Int32, entity.FixedUrlId);
			db.AddInParameter(command, "legacyFixedUrl", DbType.String, entity.LegacyUrl);
			db.AddInParameter(command, "queryString", DbType.String, entity.QueryString);
		}

		/// <summary>
		/// Populates the LegacyFixedUrl object passed from the <see cref="NullableDataReader"/> object passed.
		/// </summary>
		/// <param name="reader">NullableDataReader for the LegacyFixedUrl object.</param>
		/// <param name="entity">LegacyFixedUrl object to be populated from Database.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, LegacyFixedUrl entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			entity.FixedUrlId = reader.GetInt32("fixed_url_id");
			entity.LegacyUrl = reader.GetString("legacy_fixed_url");
			// The query string is stored apart from the legacy URL and is not joined to it here.
			entity.QueryString = reader.GetString("query_string");
		}

		#endregion

		#region ILegacyFixedUrlDao Members

		/// <summary>
		/// Get LegacyFixedUrl by its legacy URL text.
		/// </summary>
		/// <param name="legacyFixedUrlText">Legacy URL text of the LegacyFixedUrl to fetch.</param>
		/// <returns>LegacyFixedUrl for the legacy URL text asked, or null if none is found.</returns>
		public LegacyFixedUrl GetLegacyFixedUrl(string legacyFixedUrlText)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand =
				database.GetStoredProcCommand("publicPlatform_GetLegacyFixedUrlByLegacyFixedUrl");
			// The text is passed as given; any case handling or trimming is left to the procedure.
			database.AddInParameter(dbCommand, "legacyFixedUrl", DbType.String, legacyFixedUrlText);

			LegacyFixedUrl legacyFixedUrl = null;

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				// Only the first matching row is used, and null is returned when there is none.
				if (reader.Read())
				{
					legacyFixedUrl = new LegacyFixedUrl();
					PopulateEntityFromReader(reader, legacyFixedUrl);
				}
			}

			return legacyFixedUrl;
		}

		/// <summary>
		/// Get Legacy fixed URL list by FixedUrlId.
		/// </summary>
		/// <param name="fixedUrlId">Fixed URL Id.</param>
		/// <returns>LegacyFixedUrlCollection containing LegacyFixedUrl for FixedUrlId asked.</returns>
		public LegacyFixedUrlCollection GetLegacyFixedUrlList(int fixedUrlId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand =
				database.GetStoredProcCommand("adminPlatform_GetLegacyFixedUrlByFixedUrlIdList");
			database.AddInParameter(dbCommand, "fixedUrlId", DbType.Int32, fixedUrlId);

			// Several legacy addresses can point to one fixed URL, so a collection is returned; it
			// is empty when none exist.
			LegacyFixedUrlCollection legacyFixedUrls = new LegacyFixedUrlCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					LegacyFixedUrl legacyFixedUrl = new LegacyFixedUrl();
					PopulateEntityFromReader(reader, legacyFixedUrl);
					legacyFixedUrls.Add(legacyFixedUrl);
				}
			}

			return legacyFixedUrls;
		}

		/// <summary>
		/// Delete LegacyFixedUrl list by SiteId.
		/// </summary>
		/// <param name="siteId">SiteId to delete.</param>
		public void DeleteLegacyFixedUrlListBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeleteLegacyFixedUrlBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Delete Legacy Fixed Url.
		/// </summary>
		/// <param name="fixedUrlId">Fixed Url Id.</param>
		public void DeleteLegacyFixedUrls(int fixedUrlId)
		{
			// Removes every legacy address pointing to the given fixed URL, not one row by its own
			// id.
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeleteLegacyFixedUrlByFixedUrlIdList");
			database.AddInParameter(dbCommand, "fixedUrlId", DbType.Int32, fixedUrlId);
			database.ExecuteNonQuery(dbCommand);
		}

		#endregion
	}
}
