/*
 * Reads and writes PageType entities, each linking a page and a site to a page category, through
 * stored procedures. BaseDao<PageType> uses the procedure-name and Populate overrides for
 * single-entity operations. The interface adds a site-wide delete plus two GetPageTypes overloads,
 * which differ only in procedure and in whether pageCategoryId narrows the query. Both overloads
 * map rows through PopulateEntityFromReader. Every call opens its own Database and command, so the
 * class holds no state between calls.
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
	public class PageTypeDao : BaseDao<PageType>, IPageTypeDao
	{
		#region Base overrides

		protected override string InsertStoredProcedureName
		{
			get { return "adminPlatform_AddPageType"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminPlatform_GetPageType"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdatePageType"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminPlatform_DeletePageType"; }
		}

		/// <param name="reader">NullableDataReader object.</param>
		/// <param name="entity">PageType object.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, PageType entity)
		{
			//Base class called first
			base.PopulateEntityFromReader(reader, entity);
			// The category id is cast to PageCategory unchecked, and PopulateParametersFromEntity
			// casts it back to int, so the stored number survives a round trip even when it names
			// no enum member.
			entity.PageCategory = (PageCategory)reader.GetInt32("page_category_id");
			entity.PageId = reader.GetInt32("page_id");
			entity.SiteId = reader.GetInt32("site_id");
		}
		/// <param name="db">Database object</param>
		/// <param name="command">DbCommand object.  Can be applied to SQL override.</param>
		/// <param name="entity">Entity object.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, PageType entity)
		{
			//Base class called first
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "pageCategoryId", DbType.Int32, (int)entity.PageCategory);
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "pageId", DbType.Int32, entity.PageId);
		}
		#endregion

		#region IPageTypeDao Members

		/// <summary>
		/// Removes all page types of the site in one call, discarding the affected-row count.
		/// </summary>
		public void DeletePageTypes(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeletePageTypeBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Returns all page types for a site, or an empty collection when there are none.
		/// </summary>
		public PageTypeCollection GetPageTypes(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetPageTypeBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

			PageTypeCollection pageTypeCollection = new PageTypeCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					PageType pageType = new PageType();
					PopulateEntityFromReader(reader, pageType);
					pageTypeCollection.Add(pageType);
				}
			}

			return pageTypeCollection;
		}

		/// <summary>
		/// Takes the category as a raw int rather than a PageCategory, so callers holding the enum
		/// must cast it. The value is passed on without any check.
		/// </summary>
		public PageTypeCollection GetPageTypes(int siteId, int pageCategoryId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetPageTypeBySiteIdPageCategoryIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "pageCategoryId", DbType.Int32, pageCategoryId);

			PageTypeCollection pageTypeCollection = new PageTypeCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					PageType pageType = new PageType();
					PopulateEntityFromReader(reader, pageType);
					pageTypeCollection.Add(pageType);
				}
			}

			return pageTypeCollection;
		}
		#endregion
	}
}
