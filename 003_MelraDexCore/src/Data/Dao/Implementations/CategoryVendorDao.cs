/*
 * Maps CategoryVendor rows, each pairing a category id with a vendor id, for BaseDao's insert,
 * select, update and delete procedures. Lookups fetch pairs by category, by vendor, by a vendor id
 * string, or by the exact category and vendor pair. All of them share one row mapper, and the list
 * lookups share the same read-every-row loop. DeleteCategoryVendors removes every pair belonging
 * to a site.
 */
using System.Data;
using System.Data.Common;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Provides functionality to manipulate the Category Vendor table
	/// </summary>
	[Interceptor( typeof( CachingInterceptor ) )]
	public sealed class CategoryVendorDao : BaseDao<CategoryVendor>, ICategoryVendorDao
	{
		#region SQL Statement
		protected override string InsertStoredProcedureName
		{
			get { return "adminProduct_AddCategoryVendor"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicProduct_GetCategoryVendorDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminProduct_UpdateCategoryVendor"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminProduct_DeleteCategoryVendor"; }
		}
		#endregion

		protected override void PopulateParametersFromEntity(
		  Database db, DbCommand command, CategoryVendor entity )
		{
			// Base parameters are bound first, then the two ids that make up the pair; the reader
			// mapper below reads them back from category_id and vendor_id.
			base.PopulateParametersFromEntity( db, command, entity );
			db.AddInParameter( command, "categoryId", DbType.Int32, entity.CategoryId );
			db.AddInParameter( command, "vendorId", DbType.Int32, entity.VendorId );
		}

		protected override void PopulateEntityFromReader(
		  NullableDataReader reader, CategoryVendor entity )
		{
			base.PopulateEntityFromReader( reader, entity );
			entity.CategoryId = reader.GetInt32( "category_id" );
			entity.VendorId = reader.GetInt32( "vendor_id" );
		}

		public CategoryVendorCollection GetCategoryVendorsByCategoryId(
		  int categoryId )
		{
			Database db = DatabaseFactory.CreateDatabase();
			// Same loop as the by-vendor and by-vendor-ids lookups; only the procedure and its
			// parameter differ. A category with no vendors yields an empty collection.
			DbCommand dbCommand = db.GetStoredProcCommand( "adminProduct_GetCategoryVendorByCategoryIdList" );
			db.AddInParameter( dbCommand, "categoryId", DbType.Int32, categoryId );
			CategoryVendorCollection collection =
			  new CategoryVendorCollection();
			using( NullableDataReader reader = new NullableDataReader( db.ExecuteReader( dbCommand ) ) )
			{
				while( reader.Read() )
				{
					CategoryVendor entity = new CategoryVendor();
					PopulateEntityFromReader( reader, entity );
					collection.Add( entity );
				}
			}
			return collection;
		}

		public CategoryVendorCollection GetCategoryVendorsByVendorId(
		  int vendorId )
		{
			Database db = DatabaseFactory.CreateDatabase();
			// Mirror of the by-category lookup, keyed on the vendor side of the pair instead.
			DbCommand dbCommand = db.GetStoredProcCommand( "adminProduct_GetCategoryVendorByVendorIdList" );
			db.AddInParameter( dbCommand, "vendorId", DbType.Int32, vendorId );
			CategoryVendorCollection collection =
			  new CategoryVendorCollection();
			using( NullableDataReader reader = new NullableDataReader( db.ExecuteReader( dbCommand ) ) )
			{
				while( reader.Read() )
				{
					CategoryVendor entity = new CategoryVendor();
					PopulateEntityFromReader( reader, entity );
					collection.Add( entity );
				}
			}
			return collection;
		}

		public CategoryVendor GetCategoryVendor( int categoryId, int vendorId )
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand( "adminProduct_GetCategoryVendorByCategoryIdVendorId" );
			db.AddInParameter( dbCommand, "categoryId", DbType.Int32, categoryId );
			db.AddInParameter( dbCommand, "vendorId", DbType.Int32, vendorId );
			CategoryVendor entity = null;
			using( NullableDataReader reader = new NullableDataReader( db.ExecuteReader( dbCommand ) ) )
			{
				// Only the first row is read. A single match is expected, extra rows are ignored,
				// and no match leaves the result null.
				if( reader.Read() )
				{
					entity = new CategoryVendor();
					PopulateEntityFromReader( reader, entity );
				}
			}
			return entity;
		}

		/// <summary>
		/// Although the method name mentions only vendors, the delete is scoped by site id and
		/// removes all category-vendor pairs for that site in one call.
		/// </summary>
		public void DeleteCategoryVendors( int siteId )
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand( "adminProduct_DeleteCategoryVendorBySiteId" );
			db.AddInParameter( dbCommand, "siteId", DbType.Int32, siteId );
			db.ExecuteNonQuery( dbCommand );
		}

		public CategoryVendorCollection GetCategoryVendorsByVendorIds( string vendorIds )
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand( "adminProduct_GetCategoryVendorByVendorIds" );
			// All ids travel as one string parameter and are not parsed here, so the procedure
			// decides how the text is split. The rows come back in one collection with no
			// de-duplication on this side.
			db.AddInParameter( dbCommand, "vendorIds", DbType.String, vendorIds );
			CategoryVendorCollection collection =
			  new CategoryVendorCollection();
			using( NullableDataReader reader = new NullableDataReader( db.ExecuteReader( dbCommand ) ) )
			{
				while( reader.Read() )
				{
					CategoryVendor entity = new CategoryVendor();
					PopulateEntityFromReader( reader, entity );
					collection.Add( entity );
				}
			}
			return collection;
		}
	}
}
