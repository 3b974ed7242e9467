/*
 * Stores and queries ContentLocation rows, each tying a piece of content (type and id) to a site
 * and a typed location, with an Exclude flag. The overridden procedure names and the two Populate
 * methods feed the CRUD operations of BaseDao<ContentLocation>, while the custom methods build
 * their own stored procedure commands against the default DatabaseFactory database. Every custom
 * query method runs the same loop: execute, wrap the reader in NullableDataReader, and fill one
 * new entity per row through PopulateEntityFromReader. All of them therefore depend on their
 * procedures returning every column that method reads. The custom delete and update methods run
 * ExecuteNonQuery and return nothing.
 */
using System;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;

using Microsoft.Practices.EnterpriseLibrary.Data;

using System.Data;
using System.Data.Common;


namespace MelraDex.Core.Data.Dao.Implementations
{
	public sealed class ContentLocationDao : BaseDao<ContentLocation>, IContentLocationDao
	{
		/// <summary>
		/// Procedure names supplied to the base class for its four CRUD operations.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { return "adminLocation_AddContentLocation"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminLocation_GetContentLocationDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminLocation_UpdateContentLocation"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminLocation_DeleteContentLocation"; }
		}
        
		/// <summary>
		/// Every row must supply the six columns below plus whatever the base reads. Both type ids
		/// are cast to their enums unchecked, so a location_type_id of 9 with no LocationType
		/// member loads as (LocationType)9.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, ContentLocation entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.ContentId = reader.GetInt32("content_id");
			entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
			entity.Exclude = reader.GetBoolean("exclude");
			entity.SiteId = reader.GetInt32("site_id");
			entity.LocationId = reader.GetInt32("location_id");
			entity.LocationType = (LocationType)reader.GetInt32("location_type_id");
		}

		/// <summary>
		/// Mirrors the reader fields in a different order. Each parameter name must match the
		/// procedure's parameter, and both enums are written as their int values.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentLocation entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
			db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType);
			db.AddInParameter(command, "exclude", DbType.Boolean, entity.Exclude);
			db.AddInParameter(command, "locationId", DbType.Int32, entity.LocationId);
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "locationTypeId", DbType.Int32, (int)entity.LocationType);
		}
        
        #region Custom Methods

        /// <summary>
        /// All locations for one content item; zero rows yields an empty collection, never null.
        /// </summary>
        public ContentLocationCollection GetContentLocations(ContentType contentType, int contentId)
        {
            Database database = DatabaseFactory.CreateDatabase(); // Enterprise Libraries - Database Factory object
            DbCommand command = database.GetStoredProcCommand("adminLocation_GetContentLocationByContentTypeIdContentIdList");

            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);

            var collection = new ContentLocationCollection();
            // The using block disposes the reader wrapper when the loop ends or a row fails to
            // populate, and each row gets its own new entity.
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentLocation = new ContentLocation();
                    PopulateEntityFromReader(reader, contentLocation);
                    collection.Add(contentLocation);
                }
            }

            return collection;
        }

        /// <summary>
        /// Removes every location row for the given content in one call. ExecuteNonQuery's
        /// affected-row count is dropped, so a caller cannot tell whether anything matched.
        /// </summary>
        public void DeleteContentLocations(ContentType contentType, int contentId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminLocation_DeleteContentLocationByContentTypeIdContentIdList");

            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Returns content associated with modified regions
        /// </summary>
        /// <param name="siteId">Site Id, maybe <value>null</value></param>
        /// <param name="contentCount">Content count for each region</param>
        public ContentLocationCollection GetContentLocationsByModifiedRegions(Int32? siteId, Int32 contentCount)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminLocation_GetContentLocationByModifiedRegionsList");

            // siteId is passed on even when null; which rows a null selects is decided by the
            // procedure, not here.
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentCount", DbType.Int32, contentCount);

            var collection = new ContentLocationCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentLocation = new ContentLocation();
                    PopulateEntityFromReader(reader, contentLocation);
                    collection.Add(contentLocation);
                }
            }

            return collection;
        }

        /// <summary>
        /// Returns content associated with modified regions
        /// </summary>
        /// <param name="regionIds">Region Ids</param>
        /// <param name="startIndex">Region index to start from</param>
        /// <param name="endIndex">Region index to end</param>
        public ContentLocationCollection GetContentLocationsByModifiedRegions(
           String regionIds, Int32 startIndex, Int32 endIndex)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminLocation_GetContentLocationByRegionIdsList");

            // This overload is told apart from the siteId version by its String first parameter
            // and three arguments. startIndex and endIndex, e.g. 0 and 49, are passed through
            // unchanged, with no check that start does not exceed end.
            database.AddInParameter(command, "regionIds", DbType.String, regionIds);
            database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

            var collection = new ContentLocationCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentLocation = new ContentLocation();
                    PopulateEntityFromReader(reader, contentLocation);
                    collection.Add(contentLocation);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes by site alone. The compiler picks this overload over the content-based one
        /// because it takes a single Int32.
        /// </summary>
        public void DeleteContentLocations(Int32 siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminLocation_DeleteContentLocationBySiteIdList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Overload keyed by location instead of content. Because the literal 0 converts implicitly
        /// to any enum, a call such as GetContentLocations(0, 5) matches both this and the
        /// ContentType overload and will not compile, so pass a typed enum value.
        /// </summary>
        public ContentLocationCollection GetContentLocations(LocationType locationType, Int32 locationId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminLocation_GetContentLocationByLocationTypeLocationIdList");

            database.AddInParameter(command, "locationTypeId", DbType.Int32, (int)locationType);
            database.AddInParameter(command, "locationId", DbType.Int32, locationId);

            var collection = new ContentLocationCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentLocation = new ContentLocation();
                    PopulateEntityFromReader(reader, contentLocation);
                    collection.Add(contentLocation);
                }
            }

            return collection;
        }

        /// <summary>
        /// Fetches several content ids of one type in one call. The id list is a single string the
        /// procedure interprets, and this procedure takes its type as contentType rather than
        /// contentTypeId.
        /// </summary>
        public ContentLocationCollection GetContentLocations(ContentType contentType, string contentIds)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminLocation_GetContentLocationByContentTypeLocationIds");

            database.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentIds", DbType.String, contentIds);

            var collection = new ContentLocationCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentLocation = new ContentLocation();
                    PopulateEntityFromReader(reader, contentLocation);
                    collection.Add(contentLocation);
                }
            }

            return collection;
        }

        /// <summary>
        /// Narrows the content-list query to one location. All four filters go to a single
        /// procedure, so the parameter names must match that procedure exactly.
        /// </summary>
        public ContentLocationCollection GetContentLocations(ContentType contentType, string contentIds, LocationType locationType, int locationId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminLocation_GetContentLocationByContentTypeContentIdLocationTypeLocationIdList");

            database.AddInParameter(command, "contentIds", DbType.String, contentIds);
            database.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "locationTypeId", DbType.Int32, (int)locationType);
            database.AddInParameter(command, "locationId", DbType.Int32, locationId);

            var collection = new ContentLocationCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentLocation = new ContentLocation();
                    PopulateEntityFromReader(reader, contentLocation);
                    collection.Add(contentLocation);
                }
            }

            return collection;
        }

        /// <summary>
        /// Returns content locations that are changed
        /// </summary>
        /// <param name="limit">Maximum number of items to fetch</param>
        public ContentLocationCollection GetUpdatedContentLocations(Int32 limit)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminVendor_GetModifiedContentLocations");

            // limit is passed as given; a value like 0 or a negative number is left for the
            // procedure to interpret.
            database.AddInParameter(command, "limit", DbType.Int32, limit);

            var collection = new ContentLocationCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentLocation = new ContentLocation();
                    PopulateEntityFromReader(reader, contentLocation);
                    collection.Add(contentLocation);
                }
            }

            return collection;
        }

        /// <summary>
        /// Writes one contentModified value for every id listed in contentLocationIds. The string
        /// is passed unparsed, and the affected-row count is discarded.
        /// </summary>
        public void UpdateModifiedStatusOfContentLocations(String contentLocationIds, Boolean contentModified)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminContentLocation_UpdateContentLocationModifiedStatus");

            database.AddInParameter(command, "contentLocationIds", DbType.String, contentLocationIds);
            database.AddInParameter(command, "contentModified", DbType.Boolean, contentModified);

            database.ExecuteNonQuery(command);
        }
        
        #endregion
    }
}
