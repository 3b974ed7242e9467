/*
 * Handles CategorySearchOption rows, each linking a category to a search option, through BaseDao's
 * four stored procedures. It supplies the column-to-property and property-to-parameter mappings
 * those procedures rely on. GetCategorySearchOptionsByCategoryId adds a list query that runs the
 * by-category procedure and maps each row with the same reader mapper.
 */
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Provides functionality to manipulate the Category Search Option table
	/// </summary>
	public class CategorySearchOptionDao : BaseDao<CategorySearchOption>, ICategorySearchOptionDao
	{
		#region SQL Statement
		protected override string InsertStoredProcedureName
		{
			get { return "adminCategory_AddCategorySearchOption"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminCategory_GetCategorySearchOptionDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminCategory_UpdateCategorySearchOption"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminCategory_DeleteCategorySearchOption"; }
		}
		#endregion

		protected override void PopulateEntityFromReader(NullableDataReader reader, CategorySearchOption entity)
		{
			// Base columns are read first. This mapper is shared by the base select and the
			// by-category list, so both procedures must return category_id and search_option_id.
			base.PopulateEntityFromReader(reader, entity);
			entity.CategoryId = reader.GetInt32("category_id");
			entity.SearchOptionId = reader.GetInt32("search_option_id");
		}

		protected override void PopulateParametersFromEntity(Database db, DbCommand command, CategorySearchOption entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			// Parameter names here carry the @ prefix, and they must match the insert and update
			// procedures' own parameter names.
			db.AddInParameter(command, "@categoryId", DbType.Int32, entity.CategoryId);
			db.AddInParameter(command, "@searchOptionId", DbType.Int32, entity.SearchOptionId);
		}

		public CategorySearchOptionCollection GetCategorySearchOptionsByCategoryId(
		  int categoryId )
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand( "adminCategory_GetCategorySearchOptionsByCategoryId" );
			db.AddInParameter( dbCommand, "categoryId", DbType.String, categoryId );
			CategorySearchOptionCollection collection =
			  new CategorySearchOptionCollection();
			// Each row becomes a new entity added in result order; a category with no search
			// options returns an empty collection rather than null.
			using( NullableDataReader reader = new NullableDataReader( db.ExecuteReader( dbCommand ) ) )
			{
				while( reader.Read() )
				{
					CategorySearchOption entity = new CategorySearchOption();
					PopulateEntityFromReader( reader, entity );
					collection.Add( entity );
				}
			}
			return collection;
		}
	}
}
