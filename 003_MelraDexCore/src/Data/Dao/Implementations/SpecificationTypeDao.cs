/*
 * Maps SpecificationType records to and from stored procedure calls. The four name overrides and
 * the two populate methods plug this entity into BaseDao. The public methods each build their own
 * stored procedure command, run it, and turn every result row into a SpecificationType through
 * PopulateEntityFromReader. No instance fields exist, so calls share no state and may come in any
 * order: each one gets a fresh Database from DatabaseFactory.CreateDatabase and a command of its
 * own. Two of the paged reads also return a total count, which they take from an output parameter
 * after the reader is closed.
 */
using System.Data;
using System.Data.Common;
using System.Globalization;
using NullableDataReader = MelraDex.Core.Data.NullableDataReader;
using System;
using System.Text;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Implementations
{
		  /// <summary>
  /// Data access object implementations for SpecificationType entity
  /// </summary>
	[Interceptor(typeof(CachingInterceptor))]
    public sealed class SpecificationTypeDao : BaseDao<SpecificationType>, ISpecificationTypeDao
    {
        #region Stored Procedures

        /// <summary>
        /// Gives BaseDao the name of the insert procedure. None of the methods in this class read
        /// this property or its three siblings, so their values matter only to the inherited code
        /// that asks for them.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddSpecificationType"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetSpecificationTypeDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateSpecificationType"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteSpecificationType"; }
        }

        #endregion

        #region Populate Methods

        /// <summary>
        /// Calls the base version first, then adds one named input parameter per SpecificationType
        /// field. A command built here therefore carries the base parameters followed by these
        /// eight. Parameter names must match the procedure's declared parameter names exactly, so
        /// renaming one on either side breaks the call.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, SpecificationType entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "specificationType", DbType.String, entity.SpecType);
            db.AddInParameter(command, "validationExpression", DbType.String, entity.ValidationExpression);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "searchEnabled", DbType.Boolean, entity.SearchEnabled);
            db.AddInParameter(command, "isVisible", DbType.Int32, entity.IsVisible);
            db.AddInParameter(command, "isExpandedView", DbType.Boolean, entity.IsExpandedView);
            db.AddInParameter(command, "displayEmpty", DbType.Boolean, entity.DisplayEmpty);
            db.AddInParameter(command, "autoTruncateElasticSearch", DbType.Boolean, entity.AutoTruncateElasticSearch);
        }

        /// <summary>
        /// Reads the eight specification columns by name after the base class has filled its own
        /// fields. Every query method in this class, including the composite one near the end,
        /// sends its rows through here. A column name changed here therefore changes how every one
        /// of those result sets is read.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, SpecificationType entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SpecType = reader.GetString("spec_type");
            entity.ValidationExpression = reader.GetString("validation_expression");
            entity.SiteId = reader.GetInt32("site_id");
            entity.SearchEnabled = reader.GetBoolean("search_enabled");
            entity.IsVisible = reader.GetBoolean("is_visible");
            entity.IsExpandedView = reader.GetBoolean("is_expanded_view");
            entity.DisplayEmpty = reader.GetBoolean("display_empty");
            entity.AutoTruncateElasticSearch = reader.GetBoolean("auto_truncate_elastic_search");
        }

        #endregion

        #region Select Methods

        /// <summary>
        /// gets the specification type collection from the database based on the categoryId and filter example - SpecsAreVisibleInMatrix and IsVisible
        /// </summary>
        /// <param name="categoryId">category id for which specification types are fetched</param>
        /// <param name="fetchMatrixVisible">bool varible specifying whether to get the spec_types with attribute SpecsAreVisibleInMatrix set to true
        /// if null - retrieves all, if false - retrieves all not visible in matrix and if true - retrieves  spec visible in matrix </param>
        /// <returns>A collection of Specification Type</returns>

        public SpecificationTypeCollection GetSpecificationTypesByCategoryId(int categoryId, bool? fetchMatrixVisible)
        {
            // Sends the category id as "id". The matrix filter is added only when the caller gives
            // one, so the same procedure serves all three filter modes.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("publicProduct_GetSpecificationTypeByCategoryId");
            db.AddInParameter(command, "id", DbType.Int32, categoryId);
            // When fetchMatrixVisible is null, showInMatrix is left off the command entirely
            // rather than sent as DBNull. Whatever the procedure does when that parameter is
            // absent then decides the rows.
            if (fetchMatrixVisible.HasValue)
            {
                db.AddInParameter(command, "showInMatrix", DbType.Boolean, fetchMatrixVisible);
            }

            // The collection is created before execution, so a query with no matching rows returns
            // an empty collection, never null.
            SpecificationTypeCollection collection = new SpecificationTypeCollection();
            // The using block disposes the reader wrapper whether the loop finishes normally or a
            // column read throws partway through.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Each row gets its own new SpecificationType, so entities in the returned
                // collection never share an instance.
                while (reader.Read())
                {
                    SpecificationType entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets a list of all Specification Types for a given site id
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns>A collection of Specification Type.</returns>
        public SpecificationTypeCollection GetSpecificationTypesBySiteId(int siteId)
        {
            // Same read-all-rows pattern as the category lookup, with the site id sent under the
            // parameter name "id" rather than "siteId".
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("publicProduct_GetSpecificationTypeBySiteId");
            db.AddInParameter(command, "id", DbType.Int32, siteId);
            SpecificationTypeCollection collection = new SpecificationTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SpecificationType entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the specification types for the given category ids
        /// </summary>
        /// <param name="categoryIds">The category ids.</param>
        /// <returns>A SpecificationTypeCollection instance.</returns>
        public SpecificationTypeCollection GetSpecificationTypeByCategoryIdsList(int[] categoryIds)
        {
            // Joins the ids into one comma-separated string. For example, {3, 17, 42} becomes
            // "3,17,42". An empty array produces an empty string, which is still sent. A null
            // array throws at categoryIds.Length before any database work starts.
            StringBuilder categoryIdsBuilder = new StringBuilder();
            for (int categoryIdIndex = 0; categoryIdIndex < categoryIds.Length; categoryIdIndex++)
            {
                // Only the last element skips the trailing comma, so {5} yields "5" and {5, 9}
                // yields "5,9" with no dangling separator.
                if (categoryIdIndex == categoryIds.Length - 1)
                {
                    // InvariantCulture keeps the digits free of any culture-specific formatting,
                    // whatever the thread culture is.
                    categoryIdsBuilder.Append(categoryIds[categoryIdIndex].ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    categoryIdsBuilder.Append(categoryIds[categoryIdIndex].ToString(CultureInfo.InvariantCulture));
                    categoryIdsBuilder.Append(",");
                }
            }

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("adminProduct_GetSpecificationTypeByCategoryIdList");
            // The whole list travels as a single string parameter. Splitting it back into ids is
            // left to the stored procedure.
            db.AddInParameter(command, "categoryIdList", DbType.String, categoryIdsBuilder.ToString());
            SpecificationTypeCollection collection = new SpecificationTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SpecificationType entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

		/// <summary>
		/// Looks up specification types for one piece of content. The enum is cast to its
		/// underlying int, so the ContentType numbering must line up with the content type ids the
		/// procedure expects.
		/// </summary>
		public SpecificationTypeCollection GetSpecificationTypes(ContentType contentType, int contentId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("publicProduct_GetSpecificationTypeByContentTypeIdContentIdList");
			db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
			db.AddInParameter(command, "contentId", DbType.Int32, contentId);

			var collection = new SpecificationTypeCollection();
			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var entity = new SpecificationType();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

        /// <summary>
        /// Deletes by site id with a non-query. The affected row count from ExecuteNonQuery is
        /// discarded, so callers cannot tell whether any rows were removed.
        /// </summary>
        public void DeleteSpecificationTypeListBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("adminProduct_DeleteSpecificationTypeBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
            
        }

        /// <summary>
        /// Finds one specification type by site and name. If nothing matches, the method returns
        /// null. If several rows come back, only the first is used and the rest are ignored.
        /// </summary>
        public SpecificationType GetSpecificationType(int siteId, string specificationName)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("adminProduct_GetSpecificationTypeBySpecificationTypeDetail");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "specificationType", DbType.String, specificationName);
           
            
            SpecificationType specType = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // An if instead of a while reads at most one row. specType keeps its null initial
                // value when the result set is empty.
                if (reader.Read())
                {
                    specType = new SpecificationType();
                    PopulateEntityFromReader(reader, specType); 
                }

            }

            return specType;
        }

        /// <summary>
        /// Paged search. searchText, pageSize and pageIndex pass straight through to the procedure,
        /// so the paging math and any text matching happen in the database, not here.
        /// </summary>
        public SpecificationTypeCollection GetSpecificationTypeListBySiteIdPageIndexPageSize(int siteId, int pageIndex, int pageSize, string searchText)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("adminProduct_GetSpecificationTypeBySiteIdPageIndexPageSizeList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "searchText", DbType.String, searchText);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            // totalCount is an output parameter. Its value can only be read once the reader has
            // been closed, which is why it is fetched after the using block.
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);
            SpecificationTypeCollection collection = new SpecificationTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SpecificationType entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }

            }

            // TotalCount comes from the output parameter and is kept apart from the number of rows
            // loaded. For example, one page of 20 rows can carry a TotalCount larger than 20.
            collection.TotalCount = (int?)db.GetParameterValue(command, "totalCount");

            return collection;
        }

        /// <summary>
        /// All four filters are always sent. liveProductsOnly goes as a plain Boolean, so false is
        /// passed explicitly rather than left off.
        /// </summary>
        public SpecificationTypeCollection GetSpecificationTypesByVendorIdCategoryId(int vendorId, int categoryId, int siteId, bool liveProductsOnly)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("adminProduct_GetSpecificationTypeListByVendorIdCategoryIdSiteId");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "liveProductsOnly", DbType.Boolean, liveProductsOnly);

            SpecificationTypeCollection collection = new SpecificationTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SpecificationType entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }

            }

            return collection;
        }

        /// <summary>
        /// Differs from GetEnableModelSpecificationTypesByProductId only in the procedure it calls.
        /// The parameters and row mapping are identical.
        /// </summary>
        public SpecificationTypeCollection GetModelSpecificationTypesByProductId(int productId , int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("adminProduct_GetSpecificationTypeListByProductIdSiteId");
            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            SpecificationTypeCollection collection = new SpecificationTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SpecificationType entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }

            }

            return collection;
        }

        /// <summary>
        /// Same parameters and mapping as GetModelSpecificationTypesByProductId, but it calls the
        /// procedure whose name marks it as returning live specification types.
        /// </summary>
        public SpecificationTypeCollection GetEnableModelSpecificationTypesByProductId(int productId, int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("adminProduct_GetLiveSpecificationTypeListByProductIdSiteId");
            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            SpecificationTypeCollection collection = new SpecificationTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SpecificationType entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }

            }

            return collection;
        }

        /// <summary>
        /// specificationIds is sent exactly as the caller formats it. Nothing here joins or checks
        /// the ids, unlike GetSpecificationTypeByCategoryIdsList, which builds its own
        /// comma-separated string.
        /// </summary>
        public SpecificationTypeCollection GetSpecificationTypesNotHavingIds(string specificationIds, int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetSpecificationNotHavingIdsList");
            db.AddInParameter(command, "specificationIds", DbType.String, specificationIds);
            db.AddInParameter(command, "siteId", DbType.String, siteId);

            SpecificationTypeCollection collection = new SpecificationTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SpecificationType entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Gets a list of all Specification Types for a given site id
        /// IMPORTANT!!                                                                     
        /// This method is tranferred from v1 as a part of behavioural compatibility.    
        /// DO NOT DELETE OR MODIFY IT                             
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns>A collection of Specification Type.</returns>
        public SpecificationTypeCollection GetSpecificationTypes(int siteId,  int pageIndex, int pageSize)
        {
            // Legacy paged listing by site. The row count comes back through the numberOfRows
            // output parameter, not through a separate query.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("adminProduct_GetSpecificationTypeBySiteIdPageList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            
            // Declares numberOfRows as an Int32 output parameter with size 4, the byte width of an
            // Int32.
            db.AddOutParameter(command, "numberOfRows", DbType.Int32, 4);
            SpecificationTypeCollection collection = new SpecificationTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SpecificationType entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            // Read after the using block, because the output value becomes available only once the
            // reader is closed. The non-nullable cast takes the count straight from the parameter
            // value.
            collection.TotalCount = (int)db.GetParameterValue(command, "numberOfRows");
            return collection;
        }

        /// <summary>
        /// Fetches a list of Specification Types from the database as per the search text
        /// IMPORTANT!!                                                                     
        /// This method is tranferred from v1 as a part of behavioural compatibility.    
        /// DO NOT DELETE OR MODIFY IT                             
        /// </summary>
        /// <param name="siteId">Site id</param>
        /// <param name="searchText">Search Text</param>
        /// <returns>A collection of Specification Type</returns>
        public SpecificationTypeCollection GetSpecificationTypes(int siteId, string searchText, int numberOfResults)
        {
            // numberOfResults is only handed to the procedure. The loop below adds every row that
            // comes back, so any cap on the result count is applied in the database.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = db.GetStoredProcCommand("adminProduct_GetSpecificationTypeBySiteIdLikeNameList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "searchText", DbType.String, searchText);
            db.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);

            SpecificationTypeCollection collection = new SpecificationTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SpecificationType entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the specification types.
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        /// <param name="specificationTypeIds">The specification type ids as a csv.</param>
        /// <returns>A collection of SpecificationType objects.</returns>
        public SpecificationTypeCollection GetSpecificationTypes(string productIds, string specificationTypeIds)
        {
            // Both id lists go as strings exactly as the caller passes them. The content type id
            // is set inside the method, not taken from the caller.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetSKUSpecificationTypeList");
            db.AddInParameter(command, "productIds", DbType.String, productIds);
            db.AddInParameter(command, "selectedSpecTypeIds", DbType.String, specificationTypeIds);
            // The content type is fixed to Product (the SKU), so this lookup never covers other content types
            // whatever ids are passed in.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)ContentType.Product);
            var collection = new SpecificationTypeCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
			
            return collection;
        }
		/// <summary>
		/// Returns one entry per result row, pairing a freshly populated SpecificationType with
		/// that row's content_id. A specification type shared by three content ids therefore shows
		/// up three times, each time as a separate instance.
		/// </summary>
		public ContentSpecificationTypeInformationCollection GetContentSpecificationTypeInformationCollectionByContentTypeIdContentIdList(ContentType contentType, string contentIdList)
		{
			Database db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("publicProduct_GetSpecificationTypeInformationByContentTypeIdAndContentIdList");
			db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
			db.AddInParameter(command, "contentIdList", DbType.String, contentIdList);

			var collection = new ContentSpecificationTypeInformationCollection();
			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var contentSpecificationType = new ContentSpecificationTypeInformation();
					var specificationType = new SpecificationType();
					// The specification columns and content_id are read from the same row.
					// PopulateEntityFromReader does not touch content_id, so it is read separately
					// into the wrapper.
					PopulateEntityFromReader(reader, specificationType);
					contentSpecificationType.SpecificationType = specificationType;
					contentSpecificationType.ContentId = reader.GetInt32("content_id");
					collection.Add(contentSpecificationType);
				}
			}

			return collection;
		}

        /// <summary>
        /// Sends two content types: the one the content id belongs to, and itemContentType. Both
        /// are cast to int, and their parameter order here does not follow the signature order.
        /// </summary>
        public SpecificationTypeCollection GetContentSpecificationTypeCollectionByContentTypeContentId(ContentType contentType, ContentType itemContentType, int contentId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminProduct_GetContentSpecificationTypesByContentTypeContentId");
            db.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            db.AddInParameter(command, "contentId", DbType.Int32, contentId);
            db.AddInParameter(command, "itemContentType", DbType.Int32, (int)itemContentType);

            SpecificationTypeCollection specTypesCollection= new SpecificationTypeCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    specTypesCollection.Add(entity);
                }
            }

            return specTypesCollection;
        }

       

        /// <summary>
        /// limit is passed through to the procedure, which selects the modified specification
        /// types. The loop keeps every row it returns.
        /// </summary>
        public SpecificationTypeCollection GetUpdatedSpecificationTypes(int limit)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminSpecificationType_GetModifiedSpecificationTypes");
            db.AddInParameter(command, "limit", DbType.Int32, limit);

            SpecificationTypeCollection specTypesCollection = new SpecificationTypeCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new SpecificationType();
                    PopulateEntityFromReader(reader, entity);
                    specTypesCollection.Add(entity);
                }
            }
            return specTypesCollection;
        }

        /// <summary>
        /// Sets the content-modified flag on the given specification type ids in one non-query
        /// call. specTypeIds is sent as one string, and nothing here builds it from a collection.
        /// </summary>
        public void UpdateModifiedStatusOfSpecificationTypes(string specTypeIds, bool contentModified)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminSpecificationType_UpdateSpecificationTypeContentModifiedStatus");
            db.AddInParameter(command, "specTypeIds", DbType.String, specTypeIds);
            db.AddInParameter(command, "contentModified", DbType.Boolean, contentModified);
            db.ExecuteNonQuery(command);
        }
        #endregion
    }
}
