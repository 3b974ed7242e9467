/*
 * Reads and writes CategorySpecificationType rows, which attach a specification type to a category
 * with display settings: sort order, matrix visibility, display length, name and CSS width.
 * BaseDao runs the four single-row procedures using the two Populate overrides as mappings. The
 * extra lookups reuse PopulateEntityFromReader, so each of their procedures must return the same
 * eight columns as well as the base ones. GetMaxSortOrder returns one scalar instead of rows, and
 * the site-wide delete clears all rows for a site in one call.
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
	[Interceptor( typeof( CachingInterceptor ) )]
	public sealed class CategorySpecificationTypeDao : BaseDao<CategorySpecificationType>, ICategorySpecificationTypeDao
	{
		#region SQL Statement
		protected override string InsertStoredProcedureName
		{
			get { return "adminProduct_AddCategorySpecificationType"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicProduct_GetCategorySpecificationTypeDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminProduct_UpdateCategorySpecificationType"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminProduct_DeleteCategorySpecificationType"; }
		}
		#endregion

		protected override void PopulateEntityFromReader(
		  NullableDataReader reader, CategorySpecificationType entity )
		{
			base.PopulateEntityFromReader( reader, entity );
			entity.CategoryId = reader.GetInt32( "category_id" );
			// The column spec_type_id feeds SpecificationTypeId, whose write parameter is named
			// specificationTypeId.
			entity.SpecificationTypeId = reader.GetInt32( "spec_type_id" );
			entity.SortOrder = reader.GetInt32( "sort_order" );
			entity.ShowInMatrix = reader.GetBoolean( "show_in_matrix" );
			entity.SpecDisplayLength = reader.GetInt32( "spec_display_length" );
			entity.DisplayName = reader.GetString( "display_name" );
			// css_width is read as a double and written back as DbType.Double, so fractional
			// widths survive the round trip.
			entity.CssWidth = reader.GetDouble( "css_width" );
			entity.ShowInHorizontalMatrix = reader.GetBoolean( "show_in_horizontal_matrix" );
		}

		protected override void PopulateParametersFromEntity(
		  Database db, DbCommand command, CategorySpecificationType entity )
		{
			base.PopulateParametersFromEntity( db, command, entity );
			db.AddInParameter( command, "categoryId", DbType.Int32, entity.CategoryId );
			db.AddInParameter( command, "specificationTypeId", DbType.Int32, entity.SpecificationTypeId );
			db.AddInParameter( command, "sortOrder", DbType.Int32, entity.SortOrder );
			db.AddInParameter( command, "showInMatrix", DbType.Boolean, entity.ShowInMatrix );
			// The length is sent as Int16 although it is read as Int32, so values must lie within
			// -32768 to 32767 for the conversion to succeed.
			db.AddInParameter( command, "specDisplayLength", DbType.Int16, entity.SpecDisplayLength );
			db.AddInParameter( command, "displayName", DbType.String, entity.DisplayName );
			db.AddInParameter( command, "cssWidth", DbType.Double, entity.CssWidth );
			db.AddInParameter( command, "showInHorizontalMatrix", DbType.Boolean, entity.ShowInHorizontalMatrix );
		}

		public CategorySpecificationTypeCollection GetCategorySpecificationTypeByCategoryId(
		  int categoryId )
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand( "publicProduct_GetCategorySpecificationTypeByCategoryIdList" );
			// The parameter here is named id, unlike the categoryId used by the other category
			// lookups, because it has to match this procedure's own parameter name.
			db.AddInParameter( dbCommand, "id", DbType.Int32, categoryId );
			CategorySpecificationTypeCollection collection =
			  new CategorySpecificationTypeCollection();
			using( NullableDataReader reader = new NullableDataReader( db.ExecuteReader( dbCommand ) ) )
			{
				while( reader.Read() )
				{
					CategorySpecificationType entity = new CategorySpecificationType();
					PopulateEntityFromReader( reader, entity );
					collection.Add( entity );
				}
			}
			return collection;
		}

		public int GetMaxSortOrder(
		  int categoryId )
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand( "adminProduct_GetCategorySpecificationTypeMaxSortOrderByCategoryId" );
			db.AddInParameter( dbCommand, "categoryId", DbType.Int32, categoryId );
			// ExecuteScalar returns the first column of the first row as object, and it is unboxed
			// straight to int. The procedure must therefore yield a non-null integer; no row or a
			// NULL value makes this cast throw.
			return ( int )db.ExecuteScalar( dbCommand );
		}

		public CategorySpecificationType GetCategorySpecificationTypeByCategoryIdSpecTypeId(
		  int categoryId,
		  int specTypeId )
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand( "adminProduct_GetCategorySpecificationTypeByCategoryIdSpecTypeId" );
			db.AddInParameter( dbCommand, "categoryId", DbType.Int32, categoryId );
			db.AddInParameter( dbCommand, "specTypeId", DbType.Int32, specTypeId );
			CategorySpecificationType categorySpecificationType =
			  null;
			using( NullableDataReader reader = new NullableDataReader( db.ExecuteReader( dbCommand ) ) )
			{
				// Each row overwrites the previous entity, so if more than one row matches, the
				// last one is returned; with no rows the method returns null.
				while( reader.Read() )
				{
					categorySpecificationType = new CategorySpecificationType();
					PopulateEntityFromReader( reader, categorySpecificationType );
				}
			}
			return categorySpecificationType;
		}

		public void DeleteCategorySpecificationTypeListBySiteId(
		  int siteId )
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand( "adminProduct_DeleteCategorySpecificationTypeBySiteIdList" );
			db.AddInParameter( dbCommand, "siteId", DbType.Int32, siteId );
			// Deletes every category specification type row belonging to the site in a single
			// call; the affected-row count is discarded.
			db.ExecuteNonQuery( dbCommand );
		}
	}
}
