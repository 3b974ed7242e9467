/*
 * Persists GuidedBrowseUrl entities, each tying a site and fixed URL id to a set of search option
 * ids, a category name and search option names, through stored procedures.
 * BaseDao<GuidedBrowseUrl> draws on the procedure-name and Populate overrides for single-entity
 * operations. The interface methods add a paged site listing, a lookup by site, fixed URL and
 * option ids, and a site-wide delete. Both read methods map each row through
 * PopulateEntityFromReader, and each call creates its own Database and command, so no state is
 * shared.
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
	public sealed class GuidedBrowseUrlDao : BaseDao<GuidedBrowseUrl>, IGuidedBrowseUrlDao
	{
		#region Base overrides

		protected override string InsertStoredProcedureName
		{
			get { return "adminSearch_AddGuidedBrowseUrl"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicSearch_GetGuidedBrowseUrl"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminSearch_UpdateGuidedBrowseUrl"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminSearch_DeleteGuidedBrowseUrl"; }
		}

		/// <param name="db">Database object</param>
		/// <param name="command">DbCommand object.  Can be applied to SQL override.</param>
		/// <param name="entity">Entity object.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, GuidedBrowseUrl entity)
		{
			//Base class called first
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "fixedUrlId", DbType.String, entity.FixedUrlId);
			db.AddInParameter(command, "searchOptionIds", DbType.String, entity.SearchOptionIds);
			db.AddInParameter(command, "categoryName", DbType.String, entity.CategoryName);
			db.AddInParameter(command, "searchOptionNames", DbType.String, entity.SearchOptionNames);
		}

		/// <param name="reader">NullableDataReader object.</param>
		/// <param name="entity">GuidedBrowseUrl object.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, GuidedBrowseUrl entity)
		{
			//Base class called first
			base.PopulateEntityFromReader(reader, entity);
			entity.SiteId = reader.GetInt32("site_id");
			entity.FixedUrlId = reader.GetInt32("fixed_url_id");
			// The option ids are held as one string, and the lookup below passes its
			// searchOptionIds argument as a string as well, so matching follows whatever
			// comparison the procedure applies to that text.
			entity.SearchOptionIds = reader.GetString("search_option_ids");
			entity.CategoryName = reader.GetString("category_name");
			entity.SearchOptionNames = reader.GetString("search_option_names");
		}
		#endregion

		#region IGuidedBrowseUrlDao Members

		/// <summary>
		/// Returns one page of a site's URLs. startIndex and endIndex are passed unchanged, so the
		/// procedure decides what they bound. TotalCount comes from an output parameter: if the
		/// procedure returns 20 rows and reports 75, the collection holds 20 items with TotalCount
		/// 75.
		/// </summary>
		public GuidedBrowseUrlCollection GetGuidedBrowseUrlsBySiteId(int siteId, int startIndex, int endIndex)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicSearch_GetGuidedBrowseUrlsBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
			database.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
			database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

			GuidedBrowseUrlCollection guidedBrowseUrlCollection = new GuidedBrowseUrlCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					GuidedBrowseUrl guidedBrowseUrl = new GuidedBrowseUrl();
					PopulateEntityFromReader(reader, guidedBrowseUrl);
					guidedBrowseUrlCollection.Add(guidedBrowseUrl);
				}
			}
			// The output value is read only after the using block has ended the read, because
			// ADO.NET fills output parameters once the result set is closed. A DBNull value here
			// would make the int cast throw.
			guidedBrowseUrlCollection.TotalCount = (int)database.GetParameterValue(dbCommand, "totalCount");

			return guidedBrowseUrlCollection;
		}

		/// <summary>
		/// Returns the first matching row or null when none match; later rows are ignored.
		/// </summary>
		public GuidedBrowseUrl GetGuidedBrowseUrlBySiteIdFixedUrlIdSearchOptions(int siteId, int fixedUrlId, string searchOptionIds)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("publicSearch_GetGuidedBrowseUrlBySiteIdFixedUrlIdSearchOptionsList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "fixedUrlId", DbType.Int32, fixedUrlId);
			database.AddInParameter(dbCommand, "searchOptionIds", DbType.String, searchOptionIds);
			
			GuidedBrowseUrl guidedBrowseUrl = null;
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					guidedBrowseUrl = new GuidedBrowseUrl();
					PopulateEntityFromReader(reader, guidedBrowseUrl);
				}
			}

			return guidedBrowseUrl;
		}

		/// <summary>
		/// Deletes all of a site's URLs in one call and discards the affected-row count.
		/// </summary>
		public void DeleteGuidedBrowseUrlsBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminSearch_DeleteGuidedBrowseUrlsBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

			database.ExecuteNonQuery(dbCommand);
		}
		#endregion
	}
}
