using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	using MelraDex.Core.Interception;
	using MelraDex.Core.Caching;

	/// <summary>
	/// This class is used to access the DB information for the HttpAlias object.
	/// </summary>
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class HttpAliasDao : BaseDao<HttpAlias>, IHttpAliasDao
	{
		#region BaseDao
		/// <summary>
		/// <see cref="BaseDao&lt;TEntity&gt;.PopulateEntityFromReader(NullableDataReader Reader, TEntity Entity)"/>
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, HttpAlias entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			// The result set must contain is_primary, site_id and http_alias_name under exactly
			// these names.
			entity.IsPrimary = reader.GetBoolean("is_primary");
			entity.SiteId = reader.GetInt32("site_id");
			entity.HttpAliasName = reader.GetString("http_alias_name");
		}
		/// <summary>
		/// <see cref="BaseDao&lt;TEntity&gt;.PopulateParametersFromEntity(Database DataBaseObject, DbCommand Command, TEntity Entity)"/>
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, HttpAlias entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "httpAliasName", DbType.String, entity.HttpAliasName);
			// The primary flag is stored as given, and this method does not check whether the site
			// already has another primary alias.
			db.AddInParameter(command, "isPrimary", DbType.Boolean, entity.IsPrimary);
		}

		protected override string InsertStoredProcedureName
		{
			get
			{
				return "adminPlatform_AddHttpAlias";
			}
		}

		protected override string SelectStoredProcedureName
		{
			get
			{
				return "publicPlatform_GetHttpAliasDetail";
			}
		}

		protected override string UpdateStoredProcedureName
		{
			get
			{
				return "adminPlatform_UpdateHttpAlias";
			}
		}

		protected override string DeleteStoredProcedureName
		{
			get
			{
				return "adminPlatform_DeleteHttpAlias";
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// This method gets the collection of http aliases.
		/// </summary>
		/// <returns>
		/// The collection of http aliases.
		/// </returns>
		public HttpAliasCollection GetHttpAliasCollection()
		{
			Database db = DatabaseFactory.CreateDatabase();
			// Returns the aliases of all sites in one call with no filter.
			DbCommand command = db.GetStoredProcCommand("publicPlatform_GetHttpAliasList");

			HttpAliasCollection HttpAliasCollection = new HttpAliasCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					HttpAlias entity = new HttpAlias();
					PopulateEntityFromReader(reader, entity);
					HttpAliasCollection.Add(entity);
				}
			}
			return HttpAliasCollection;
		}

		/// <summary>
		/// This method fetches the http alias collection by site id.
		/// </summary>
		/// <param name="siteId">The id of the site for which alias is to be retrieved.</param>
		/// <returns>The http alias collection by specific site id.</returns>		
		public HttpAliasCollection GetHttpAliasCollectionBySiteId(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand(
				"publicPlatform_GetHttpAliasListBySiteId"
			);

			// The site id is sent under the parameter name "id", not "siteId", to match this
			// procedure.
			db.AddInParameter(command, "id", DbType.Int32, siteId);

			HttpAliasCollection HttpAliasCollection = new HttpAliasCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					HttpAlias entity = new HttpAlias();
					PopulateEntityFromReader(reader, entity);
					HttpAliasCollection.Add(entity);
				}
			}
			return HttpAliasCollection;
		}

		/// <summary>
		/// This method deletes the http aliases for a specific site.
		/// </summary>
		/// <param name="siteId">The id of the site to delete http aliases.</param>
		public void DeleteHttpAliasList(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand(
				"adminPlatform_DeleteHttpAliasBySiteIdList"
			);
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);

			db.ExecuteNonQuery(command);
		}

		/// <summary>
		/// This method gets the primary http alias for a specific site.
		/// </summary>
		/// <param name="siteId">The id of the site to get primary alias.</param>
		/// <returns>The primary http alias for specific site.</returns>
		public HttpAlias GetPrimaryHttpAlias(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("adminPlatform_GetPrimaryHttpAlias");
			
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);

			// Returns null when the site has no alias that the procedure treats as primary.
			HttpAlias HttpAliasEntity = null;
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				// Only the first row is read, so if several rows come back, the procedure's
				// ordering decides which one is returned.
				if (reader.Read())
				{
					HttpAliasEntity = new HttpAlias();
					PopulateEntityFromReader(reader, HttpAliasEntity);
				}
			}

			return HttpAliasEntity;
		}
		#endregion
	}
}
