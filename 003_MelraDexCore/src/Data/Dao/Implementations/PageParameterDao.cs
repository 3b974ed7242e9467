/*
 * Stores and reads PageParameter rows, each linking a page id to a ParameterType and a string
 * value, through stored procedures. The overrides give BaseDao the procedure names and the column
 * and parameter mappings. The two lookup methods build their entities through the same
 * PopulateEntityFromReader. The ParameterType enum is cast to int when written and cast back from
 * parameter_type_id when read, so the enum member values must stay aligned with the database ids.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
	using System.Data;
	using System.Data.Common;

	using Microsoft.Practices.EnterpriseLibrary.Data;

	using MelraDex.Core.Caching;
	using MelraDex.Core.Data.Collections.ParameterCollections;
	using MelraDex.Core.Data.Dao.Interfaces;
	using MelraDex.Core.Data.Entities;
	using MelraDex.Core.Data.Entities.Parameters;
	using MelraDex.Core.Interception;
	using NullableDataReader = MelraDex.Core.Data.NullableDataReader;

	[Interceptor(typeof(CachingInterceptor))]
	public sealed class PageParameterDao : BaseDao<PageParameter>, IPageParameterDao
	{
		protected override string InsertStoredProcedureName
		{
			get { return "adminPlatform_AddPageParameter"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdatePageParameter"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminPlatform_DeletePageParameter"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicPlatform_GetPageParameterDetail"; }
		}

		/// <summary>
		/// The base mapping runs first. An id in parameter_type_id that matches no ParameterType
		/// member still casts without error and gives an unnamed enum value.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, PageParameter entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.PageId = reader.GetInt32("page_id");
			entity.ParameterType = (ParameterType) reader.GetInt32("parameter_type_id");
			entity.ParameterValue = reader.GetString("parameter_value");
		}

		protected override void PopulateParametersFromEntity(Database db, DbCommand command, PageParameter entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			db.AddInParameter(command, "pageId", DbType.Int32, entity.PageId);
			db.AddInParameter(command, "parameterTypeId", DbType.Int32, (int) entity.ParameterType);
			db.AddInParameter(command, "parameterValue", DbType.String, entity.ParameterValue);
		}

		/// <summary>
		/// Returns the one parameter of the given type for a page, or null when the page has none
		/// of that type. Only the first row is used if more come back. For example, page 12 with no
		/// row for the requested type returns null, not an empty PageParameter.
		/// </summary>
		public PageParameter GetParameter(int pageId, ParameterType parameterType)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_GetPageParameterByPageIdParameterTypeIdDetail");

			database.AddInParameter(dbCommand, "pageId", DbType.Int32, pageId);
			database.AddInParameter(dbCommand, "parameterTypeId", DbType.Int32, (int) parameterType);

			PageParameter pageParameter = null;

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					pageParameter = new PageParameter();
					PopulateEntityFromReader(reader, pageParameter);
				}
			}

			return pageParameter;
		}

		/// <summary>
		/// Returns all parameters of the page, or an empty collection when it has none.
		/// </summary>
		public PageParameterCollection GetPageParameters(int pageId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetPageParameterByPageIdList");

			database.AddInParameter(dbCommand, "pageId", DbType.Int32, pageId);

			PageParameterCollection pageParameters = new PageParameterCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					PageParameter pageParameter = new PageParameter();
					PopulateEntityFromReader(reader, pageParameter);
					pageParameters.Add(pageParameter);
				}
			}
			return pageParameters;
		}

		/// <summary>
		/// Deletes by site rather than by page, leaving the procedure to work out which pages
		/// belong to siteId. The affected count is discarded.
		/// </summary>
		public void DeletePageParameterListBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeletePageParameterBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(dbCommand);
		}
	}
}
