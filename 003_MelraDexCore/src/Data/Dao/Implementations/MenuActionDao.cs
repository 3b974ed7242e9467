/*
 * Moves MenuAction entities between the database and code using stored procedures.
 * BaseDao<MenuAction> relies on the procedure-name overrides and the two Populate overrides for
 * single-entity work. The interface methods add a site listing, a lookup by action type and a
 * site-wide delete. Rows from both reads are mapped by PopulateEntityFromReader, and each call
 * opens its own Database, so the class shares no state. The class is not sealed, so a subclass can
 * override these members again.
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
	public class MenuActionDao : BaseDao<MenuAction>, IMenuActionDao
	{
		#region Base overrides

		protected override string InsertStoredProcedureName
		{
			get { return "adminPlatform_AddMenuAction"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminPlatform_GetMenuActionDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdateMenuAction"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminPlatform_DeleteMenuAction"; }
		}

		/// <param name="reader">NullableDataReader object.</param>
		/// <param name="entity">MenuAction object.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, MenuAction entity)
		{
			//Base class called first
			base.PopulateEntityFromReader(reader, entity);
			// The type id column is cast to MenuActionType without a range check, so an unknown id
			// still produces an enum value with that number.
			entity.MenuActionType = (MenuActionType)reader.GetInt32("menu_action_type_id");
			entity.MenuActionText = reader.GetString("menu_action_text");
			entity.MenuActionCustomCss = reader.GetString("menu_action_custom_css");
			entity.SiteId = reader.GetInt32("site_id");
		}

		/// <param name="db">Database object</param>
		/// <param name="command">DbCommand object.  Can be applied to SQL override.</param>
		/// <param name="entity">Entity object.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, MenuAction entity)
		{
			//Base class called first
			base.PopulateParametersFromEntity(db, command, entity);

			db.AddInParameter(command, "@menuActionTypeId", DbType.Int32, (int)entity.MenuActionType);
			db.AddInParameter(command, "@menuActionText", DbType.String, entity.MenuActionText);
			db.AddInParameter(command, "@menuActionCustomCss", DbType.String, entity.MenuActionCustomCss);
			db.AddInParameter(command, "@siteId", DbType.Int32, entity.SiteId);
		}
		#endregion

		#region IMenuActionDao Members

		/// <summary>
		/// Returns every menu action the procedure lists for the site, or an empty collection when
		/// there are none.
		/// </summary>
		public MenuActionCollection GetMenuActionListBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetMenuActionListBySiteId");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

			MenuActionCollection menuActionCollection = new MenuActionCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					MenuAction menuAction = new MenuAction();
					PopulateEntityFromReader(reader, menuAction);
					menuActionCollection.Add(menuAction);
				}
			}

			return menuActionCollection;
		}

		/// <summary>
		/// Looks up one action of the given type for the site, sending the enum as its integer
		/// code. Returns null when no row matches and ignores any extra rows.
		/// </summary>
		public MenuAction GetMenuActionByType(MenuActionType actionType, int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetMenuActionByType");
			database.AddInParameter(dbCommand, "@siteId", DbType.Int32, siteId);
			database.AddInParameter(dbCommand, "@menuActionType", DbType.Int32, (int)actionType);

			MenuAction menuAction = null;
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					menuAction = new MenuAction();
					PopulateEntityFromReader(reader, menuAction);
				}
			}

			return menuAction;
		}

		/// <summary>
		/// Deletes the site's menu actions in one call and discards the affected-row count.
		/// </summary>
		public void DeleteMenuActionsBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_DeleteMenuActionListBySiteId");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(dbCommand);
		}
		#endregion
	}
}
