/*
 * Maps CategorySearchGroupSearchOption rows to entities and back for BaseDao, which runs the four
 * named stored procedures for single-row insert, select, update and delete. The two Populate
 * overrides are the mapping hooks. PopulateParametersFromEntity fills command parameters for
 * writes, and PopulateEntityFromReader fills an entity from the current reader row; each lets the
 * base class handle its own columns first. The extra methods each create a Database from
 * DatabaseFactory and bind one integer key. They then either read every returned row through the
 * same row mapper or run a bulk delete.
 */
using System.Data;
using System.Data.Common;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class CategorySearchGroupSearchOptionDao : BaseDao<CategorySearchGroupSearchOption>, ICategorySearchGroupSearchOptionDao
	{
		#region SQL Statement
		protected override string InsertStoredProcedureName
		{
			get { return "adminSearch_AddCategorySearchGroupSearchOption"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicSearch_GetCategorySearchGroupSearchOption"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminSearch_UpdateCategorySearchGroupSearchOption"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminSearch_DeleteCategorySearchGroupSearchOption"; }
		}
		#endregion

		protected override void PopulateParametersFromEntity(
		  Database db, DbCommand command, CategorySearchGroupSearchOption entity )
		{
			// Base parameters are bound first, so the three link values are added on top of
			// whatever the base class binds for every entity.
			base.PopulateParametersFromEntity( db, command, entity );
			db.AddInParameter( command, "categorySearchGroupId", DbType.Int32, entity.CategorySearchGroupId );
			db.AddInParameter( command, "searchOptionId", DbType.Int32, entity.SearchOptionId );
			db.AddInParameter( command, "sortOrder", DbType.Int32, entity.SortOrder );
		}

		protected override void PopulateEntityFromReader(
		  NullableDataReader reader, CategorySearchGroupSearchOption entity )
		{
			base.PopulateEntityFromReader( reader, entity );
			// The column is named category_to_search_group_id while the write parameter is
			// categorySearchGroupId; both map to the same CategorySearchGroupId property.
			entity.CategorySearchGroupId = reader.GetInt32( "category_to_search_group_id" );
			entity.SearchOptionId = reader.GetInt32( "search_option_id" );
			entity.SortOrder = reader.GetInt32( "sort_order" );
		}

		public CategorySearchGroupSearchOptionCollection GetCategorySearchGroupSearchOptionsByCategorySearchGroupId(
		  int categorySearchGroupId )
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand( "adminSearch_GetCategorySearchGroupSearchOptionsByCategorySearchGroupIdList" );
			db.AddInParameter( dbCommand, "categorySearchGroupId", DbType.Int32, categorySearchGroupId );
			CategorySearchGroupSearchOptionCollection collection =
			  new CategorySearchGroupSearchOptionCollection();
			// The reader is wrapped so the mapper can read columns by name, and the using block
			// closes it after the last row. A group with no options yields an empty collection,
			// not null.
			using( NullableDataReader reader = new NullableDataReader( db.ExecuteReader( dbCommand ) ) )
			{
				while( reader.Read() )
				{
					CategorySearchGroupSearchOption entity = new CategorySearchGroupSearchOption();
					PopulateEntityFromReader( reader, entity );
					collection.Add( entity );
				}
			}
			return collection;
		}

		public void DeleteCategorySearchGroupSearchOptionsByCategorySearchGroupId(
		  int categorySearchGroupId )
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand( "adminSearch_DeleteCategorySearchGroupSearchOptionsByCategorySearchGroupIdList" );
			db.AddInParameter( dbCommand, "categorySearchGroupId", DbType.Int32, categorySearchGroupId );
			// Removes every link row for the group in one call; the affected-row count returned by
			// ExecuteNonQuery is discarded, so callers cannot tell how many rows went.
			db.ExecuteNonQuery( dbCommand );
		}

		public void DeleteCategorySearchGroupSearchOptionsBySiteId(
		  int siteId )
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand( "adminSearch_DeleteCategorySearchGroupSearchOptionsBySiteIdList" );
			db.AddInParameter( dbCommand, "siteId", DbType.Int32, siteId );
			db.ExecuteNonQuery( dbCommand );
		}
	}
}
