/*
 * Maps rows that link a child search option to a parent search option between stored procedures
 * and SearchOptionToSearchOption entities. The four procedure-name overrides and the two populate
 * overrides plug this entity into BaseDao's insert, select, update and delete. The public methods
 * build their own commands and reuse PopulateEntityFromReader, so every row is mapped the same
 * way. Each call gets the default configured Database from DatabaseFactory and keeps nothing
 * between calls. The class carries an Interceptor attribute naming CachingInterceptor.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Implementations
{
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class SearchOptionToSearchOptionDao : BaseDao<SearchOptionToSearchOption>, ISearchOptionToSearchOptionDao
	{
		#region Abstract implementations
		protected override string InsertStoredProcedureName
		{
			get { return "adminSearchCategory_AddSearchOptionToSearchOption"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicSearchCategory_GetSearchOptionToSearchOptionDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminSearchCategory_UpdateSearchOptionToSearchOption"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminSearchCategory_DeleteSearchOptionToSearchOption"; }
		}

		/// <summary>
		/// The base fields are read first and then the two link columns. Both ids are read with
		/// GetInt32 rather than GetNullableInt32, so each row is expected to hold both values.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, SearchOptionToSearchOption entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			
			entity.ChildSearchOptionId = reader.GetInt32("child_option_id");
			entity.ParentSearchOptionId = reader.GetInt32("parent_option_id");
		
		}

		/// <summary>
		/// Base parameters are added before the two ids. The names childOptionId and parentOptionId
		/// must match what the insert and update procedures declare, or those commands will fail.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, SearchOptionToSearchOption entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			
			db.AddInParameter(command, "childOptionId", DbType.Int32, entity.ChildSearchOptionId);
			db.AddInParameter(command, "parentOptionId", DbType.Int32, entity.ParentSearchOptionId);
		
		}
		#endregion

		/// <summary>
		/// Returns every link whose child is childOptionId, one entity per row, in the order the
		/// procedure returns them. An id with no links gives an empty collection. TotalCount is
		/// taken from the procedure's totalCount output, not counted from the rows added.
		/// </summary>
		public SearchOptionToSearchOptionCollection GetSearchOptionToSearchOptionsByChildOptionId(int childOptionId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionToSearchOptionsByChildOptionIdList");	
			database.AddInParameter(cmd, "childOptionId", DbType.Int32, childOptionId);
			database.AddOutParameter(cmd,"totalCount",DbType.Int32,0); 
			SearchOptionToSearchOptionCollection searchOptionToSearchOptionCollection = new SearchOptionToSearchOptionCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				while (reader.Read())
				{
					SearchOptionToSearchOption searchOptionToSearchOption = new SearchOptionToSearchOption();
					PopulateEntityFromReader(reader, searchOptionToSearchOption);
					searchOptionToSearchOptionCollection.Add(searchOptionToSearchOption);
				}
			}
			// This runs only after the using block has closed the reader, because in ADO.NET
			// output parameter values are filled in once the reader is closed. The unboxing cast
			// throws if the procedure leaves totalCount as DBNull.
			searchOptionToSearchOptionCollection.TotalCount = (int)database.GetParameterValue(cmd,"totalCount");
			return searchOptionToSearchOptionCollection;			
		}
		
		/// <summary>
		/// Removes the links for this child option. The affected-row count from ExecuteNonQuery is
		/// discarded, so an id that matches nothing returns quietly.
		/// </summary>
		public void DeleteSearchOptionToSearchOptionByChildOptionId(int childOptionId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminSearchCategory_DeleteSearchOptionToSearchOptionsByChildOptionId");	
			database.AddInParameter(cmd, "childOptionId", DbType.Int32, childOptionId);
			database.ExecuteNonQuery(cmd);
		}
		
		/// <summary>
		/// Only searchGroupId is sent; the stored procedure decides which links belong to that
		/// group.
		/// </summary>
		public void DeleteSearchOptionToSearchOptionByChildOptionIdBySearchGroupId(int searchGroupId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd =
				database.GetStoredProcCommand("adminSearchCategory_DeleteSearchOptionToSearchOptionsByChildOptionIdBySearchGroupId");
			database.AddInParameter(cmd, "searchGroupId", DbType.Int32, searchGroupId);
			database.ExecuteNonQuery(cmd);
		}
		
		/// <summary>
		/// Removes links that match both ids together. Passing a parent and child that are not
		/// linked deletes nothing and raises no error.
		/// </summary>
		public void DeleteSearchOptionToSearchOptionByParentAndChildOptionId(int parentOptionId, int childOptionId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminSearchCategory_DeleteSearchOptionToSearchOptionsByParentAndChildOptionId");	
			database.AddInParameter(cmd, "parentOptionId", DbType.Int32, parentOptionId);	
			database.AddInParameter(cmd, "childOptionId", DbType.Int32, childOptionId);
			database.ExecuteNonQuery(cmd);
		}
		
		/// <summary>
		/// Site-wide removal, which a caller might use when clearing a site's search data. The
		/// outcome is not reported back to the caller.
		/// </summary>
		public void DeleteSearchOptionToSearchOptionsBySiteId(int siteId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminSearchCategory_DeleteSearchOptionToSearchOptionsBySiteId");	
			database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(cmd);
		}
		
	}
}
