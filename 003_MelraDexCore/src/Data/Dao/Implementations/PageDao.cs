/*
 * Reads and writes Page rows through stored procedures using the Enterprise Library Data block.
 * The procedure-name properties and the two populate methods override BaseDao members, giving it
 * the procedure names and the column and parameter mappings for a page. The public methods run
 * their own procedures for lookups by site, by parent, by module, by category, by title search and
 * by paging. Every method that builds Page objects maps each row through PopulateEntityFromReader,
 * so all those procedures must return the same column set. Each method gets its own Database from
 * DatabaseFactory and disposes its reader before returning, and the class keeps no fields shared
 * between calls.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
	using System;
	using System.Data;
	using System.Data.Common;

	using Microsoft.Practices.EnterpriseLibrary.Data;

	using MelraDex.Core.Caching;
	using MelraDex.Core.Data.Collections;
	using MelraDex.Core.Data.Dao.Interfaces;
	using MelraDex.Core.Data.Entities;
	using MelraDex.Core.Interception;
	using NullableDataReader = MelraDex.Core.Data.NullableDataReader;

	#region PageDao

	/// <summary>
	/// Provides methods to query the data store for <see cref="Page"/>s.
	/// </summary>
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class PageDao : BaseDao<Page>, IPageDao
	{
		/// <summary>
		/// The four procedure names below reach BaseDao only through these overrides, so renaming a
		/// procedure in the database means changing the matching string here.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { return "adminPlatform_AddPage"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicPlatform_GetPageDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdatePage"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminPlatform_DeletePage"; }
		}

		/// <summary>
		/// The base mapping runs first and the page-specific fields follow. Each Page-returning
		/// method in this class sends its rows through here, so each of their procedures must
		/// return all of these columns. PredefinedPageId and ParentPageId are read as nullable
		/// ints, so a database null becomes a null property. The other ints and booleans use the
		/// plain getters.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, Page entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.PredefinedPageId = reader.GetNullableInt32("predefined_page_id");
			entity.SiteId = reader.GetInt32("site_id");
			entity.ParentPageId = reader.GetNullableInt32("parent_page_id");
			entity.Name = reader.GetString("page_name");
			entity.Title = reader.GetString("page_title");
			entity.TitlePrefix = reader.GetString("page_title_prefix");
			entity.TitleSuffix = reader.GetString("page_title_suffix");
			entity.DescriptionPrefix = reader.GetString("description_prefix");
			entity.DescriptionSuffix = reader.GetString("description_suffix");
			entity.Keywords = reader.GetString("keywords");
			entity.Template = reader.GetString("template_name");
			entity.SortOrder = reader.GetInt32("sort_order");
			entity.Navigable = reader.GetBoolean("navigable");
			entity.Hidden = reader.GetBoolean("hidden");
			// The property is spelled LogIntoView, while the column is log_in_to_view and the
			// parameter in PopulateParametersFromEntity is logInToView. Keep all three in step
			// when renaming.
			entity.LogIntoView = reader.GetBoolean("log_in_to_view");
			entity.NavigationTitle = reader.GetString("navigation_title");
			entity.DefaultTitlePrefix = reader.GetString("default_title_prefix");
		}

		/// <summary>
		/// Base parameters are added first, then one input parameter per page field. The names must
		/// match the procedures' parameter names. Each of the seventeen fields written here is read
		/// back under a column name in PopulateEntityFromReader, so a field added to one method
		/// needs its counterpart in the other.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, Page entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "predefinedPageId", DbType.Int32, entity.PredefinedPageId);
			db.AddInParameter(command, "parentPageId", DbType.Int32, entity.ParentPageId);
			db.AddInParameter(command, "pageName", DbType.String, entity.Name);
			db.AddInParameter(command, "pageTitle", DbType.String, entity.Title);
			db.AddInParameter(command, "pageTitlePrefix", DbType.String, entity.TitlePrefix);
			db.AddInParameter(command, "pageTitleSuffix", DbType.String, entity.TitleSuffix);
			db.AddInParameter(command, "descriptionPrefix", DbType.String, entity.DescriptionPrefix);
			db.AddInParameter(command, "descriptionSuffix", DbType.String, entity.DescriptionSuffix);
			db.AddInParameter(command, "keywords", DbType.String, entity.Keywords);
			db.AddInParameter(command, "templateName", DbType.String, entity.Template);
			db.AddInParameter(command, "hidden", DbType.Boolean, entity.Hidden);
			db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
			db.AddInParameter(command, "navigable", DbType.Boolean, entity.Navigable);
			db.AddInParameter(command, "logInToView", DbType.Boolean, entity.LogIntoView);
			db.AddInParameter(command, "navigationTitle", DbType.String, entity.NavigationTitle);
			db.AddInParameter(command, "defaultTitlePrefix", DbType.String, entity.DefaultTitlePrefix);
		}

		/// <summary>
		/// Copies every row the site-list procedure yields for siteId into a new PageCollection. A
		/// site with no pages gives an empty collection, never null.
		/// </summary>
		public PageCollection GetPagesBySiteId(Int32 siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_GetPagebySiteIdList");

			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			PageCollection pageCollection = new PageCollection();


			// The using block disposes the NullableDataReader as soon as the rows are copied, so
			// the collection is returned with no reader left open.
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Page page = new Page();
					PopulateEntityFromReader(reader, page);
					pageCollection.Add(page);
				}
			}
			return pageCollection;
		}

		/// <summary>
		/// Fetches only the id, and reads only the first row if several come back. When no row
		/// matches, val keeps its initial 0. For example, siteId 5 with an unknown name returns 0,
		/// so callers cannot tell a miss from a stored id of 0.
		/// </summary>
		public int GetPageIdForSiteByName(int siteId, string pageName)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_GetPageIdBySiteIdPageName");

			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "pageName", DbType.String, pageName);
			int val = 0;
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
					val = reader.GetInt32("page_id");
			}
			return val;
		}

		/// <summary>
		/// When parentPageId is null, that parameter is left off the command rather than sent as
		/// null. The command then carries only siteId, and the procedure's own handling of the
		/// missing argument decides which pages come back.
		/// </summary>
		public PageCollection GetPagesBySiteIdAndParentPage(int siteId, Int32? parentPageId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetPageBySiteIdParentPageIdList");

			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			if (parentPageId.HasValue)
			{
				database.AddInParameter(dbCommand, "parentPageId", DbType.Int32, parentPageId);
			}
			PageCollection pageCollection = new PageCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Page page = new Page();
					PopulateEntityFromReader(reader, page);
					pageCollection.Add(page);
				}
			}
			return pageCollection;
		}

		/// <summary>
		/// Uses the same row-to-collection loop as GetPagesBySiteId against the parent-page
		/// procedure. A site with no matching rows yields an empty collection.
		/// </summary>
		public PageCollection GetParentPageForSiteList(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_GetParentPageForSiteList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			PageCollection pageCollection = new PageCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Page page = new Page();
					PopulateEntityFromReader(reader, page);
					pageCollection.Add(page);
				}
			}
			return pageCollection;
		}

		/// <summary>
		/// Returns the full Page for a site and name, or null when no row comes back, where
		/// GetPageIdForSiteByName returns 0 for the same miss. Only the first row is mapped.
		/// </summary>
		public Page GetBySiteIdPageName(int siteId, string pageName)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_GetPageBySiteIdPageName");

			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "pageName", DbType.String, pageName);
			Page page = null;
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					page = new Page();
					PopulateEntityFromReader(reader, page);
				}
			}
			return page;
		}

		/// <summary>
		/// Takes a page id rather than a site id. The procedure decides which rows are returned,
		/// and each one is mapped the same way.
		/// </summary>
		public PageCollection GetPageWithChildrenList(int pageId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetPageWithChildrenList");
			database.AddInParameter(dbCommand, "pageId", DbType.Int32, pageId);
			PageCollection pageCollection = new PageCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Page page = new Page();
					PopulateEntityFromReader(reader, page);
					pageCollection.Add(page);
				}
			}
			return pageCollection;
		}

		/// <summary>
		/// Despite the general name, this needs both a site id and a module name, and it returns
		/// only the pages the module-filter procedure selects for them.
		/// </summary>
		public PageCollection GetPages(int siteId, string moduleName)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetPagesHavingModule");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "moduleName", DbType.String, moduleName);
			PageCollection pageCollection = new PageCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Page page = new Page();
					PopulateEntityFromReader(reader, page);
					pageCollection.Add(page);
				}
			}
			return pageCollection;
		}

		/// <summary>
		/// Runs the site-wide delete with ExecuteNonQuery and discards the affected-row count, so
		/// the method does not report whether any page was removed.
		/// </summary>
		public void DeletePageListBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeletePageBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Returns one slice of a site's pages plus the total row count. totalCount is declared as
		/// an output parameter, and the trailing 0 is AddOutParameter's size argument, not an
		/// initial value.
		/// </summary>
		public PageCollection GetPagesBySiteIdPageIndexPageSize(int siteId, int pageIndex, int pageSize)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetPageBySiteIdPageIndexPageSizeList");

			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "pageSize", DbType.Int32, pageSize);
			database.AddInParameter(dbCommand, "pageIndex", DbType.Int32, pageIndex);
			database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 0);
			PageCollection pageCollection = new PageCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Page page = new Page();
					PopulateEntityFromReader(reader, page);
					pageCollection.Add(page);
				}
			}
			// The output value is read only after the using block has closed the reader, because
			// ADO.NET providers fill output parameters once the result set is closed. The unboxing
			// cast needs the procedure to assign an integer.
			pageCollection.TotalCount = (Int32)database.GetParameterValue(dbCommand, "totalCount");
			return pageCollection;
		}

		/// <summary>
		/// searchText, isEnabled and selectLimit go straight to the procedure. A null isEnabled is
		/// handed to AddInParameter as is rather than left off the command, unlike the parent id in
		/// GetPagesBySiteIdAndParentPage.
		/// </summary>
		public PageCollection GetPagesBySiteIdLikePageTitle(int siteId, string searchText, Boolean? isEnabled,int selectLimit)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetPageBySiteIdLikePageTitleList");

			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "text", DbType.String, searchText);
			database.AddInParameter(dbCommand, "isEnabled", DbType.Boolean, isEnabled);
			database.AddInParameter(dbCommand, "selectLimit", DbType.Int32, selectLimit);

			PageCollection pageCollection = new PageCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Page page = new Page();
					PopulateEntityFromReader(reader, page);
					pageCollection.Add(page);
				}
			}
			return pageCollection;
		}

		/// <summary>
		/// Finds the page holding a given module instance. It returns null when no row comes back
		/// and maps only the first row if several do.
		/// </summary>
		public Page GetPageByModuleInstanceId(int moduleInstanceId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_GetPageByModuleInstanceId");
			database.AddInParameter(dbCommand, "moduleInstanceId", DbType.Int32, moduleInstanceId);
			Page page = null;
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					page = new Page();
					PopulateEntityFromReader(reader, page);
				}
			}
			return page;
		}
		/// <summary>
		/// Lists a site's pages in one page category, giving an empty collection when none match.
		/// This procedure name uses a different prefix from the rest of the class and must still
		/// match the database exactly.
		/// </summary>
		public PageCollection GetPagesBySiteIdPageCategoryId(int siteId, int pageCategoryId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPage_GetPageListbySiteIdPageCategoryId");

			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "pageCategoryId", DbType.Int32, pageCategoryId);
			PageCollection pageCollection = new PageCollection();


			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Page page = new Page();
					PopulateEntityFromReader(reader, page);
					pageCollection.Add(page);
				}
			}
			return pageCollection;
		}

        /// <summary>
        /// Returns the procedure's isChildPage output for the pair of ids. No result set is read,
        /// so ExecuteNonQuery suffices and the output can be read straight after it. The 0 is again
        /// the size argument. The Boolean unboxing cast requires the procedure to assign
        /// isChildPage.
        /// </summary>
        public Boolean ValidatePageRelationship(int parentPageId,int pageId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminPage_ValidatePageRelationship");

            database.AddInParameter(dbCommand, "parentPageId", DbType.Int32, parentPageId);
            database.AddInParameter(dbCommand, "pageId", DbType.Int32, pageId);
            database.AddOutParameter(dbCommand, "isChildPage", DbType.Boolean,0);

            database.ExecuteNonQuery(dbCommand);

            return (Boolean)database.GetParameterValue(dbCommand, "isChildPage");
        }
	}

	#endregion PageDao
}
