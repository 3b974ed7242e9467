namespace MelraDex.Core.Data.Dao.Implementations
{
  #region using statements

  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;
  using System.Text;
  using Microsoft.Practices.EnterpriseLibrary.Data;
  using MelraDex.Core.Caching;
  using MelraDex.Core.Data.Collections;
  using MelraDex.Core.Data.CompositeEntities;
  using MelraDex.Core.Data.Dao.Interfaces;
  using MelraDex.Core.Data.Entities;
  using MelraDex.Core.Interception;

  #endregion using statements

  /// <summary>
  /// Results of this DAO's reads can be served by the caching interceptor, so a caller may receive
  /// an earlier result instead of a fresh database read. Callers that need current data after a
  /// write should not assume every call reaches the database.
  /// </summary>
  [Interceptor(typeof(CachingInterceptor))]
  public sealed class VendorDao : BaseDao<Vendor>, IVendorDao
  {
    protected override string InsertStoredProcedureName
    {
      get { return "adminProduct_AddVendor"; }
    }

    protected override string SelectStoredProcedureName
    {
      get { return "publicProduct_GetVendorDetail"; }
    }

    protected override string UpdateStoredProcedureName
    {
      get { return "adminProduct_UpdateVendor"; }
    }

    protected override string DeleteStoredProcedureName
    {
      get { return "adminProduct_DeleteVendor"; }
    }

    /// <summary>
    /// The base class adds its own parameters first, and then the vendor-specific ones are added.
    /// The parameter names must match what the insert and update procedures expect.
    /// </summary>
    protected override void PopulateParametersFromEntity(Database db, DbCommand command, Vendor entity)
    {
      base.PopulateParametersFromEntity(db, command, entity);
      db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
      db.AddInParameter(command, "vendorName", DbType.String, entity.Name);
      db.AddInParameter(command, "rank", DbType.Int32, entity.Rank);
      db.AddInParameter(command, "hasImage", DbType.Boolean, entity.HasImage);
      // ParentVendorId is nullable, so a vendor with no parent sends NULL.
      db.AddInParameter(command, "parentVendorId", DbType.Int32, entity.ParentVendorId);
      db.AddInParameter(command, "keywords", DbType.String, entity.KeyWords);
      db.AddInParameter(command, "internalName", DbType.String, entity.InternalName);
      db.AddInParameter(command, "description", DbType.String, entity.Description);
    }

    /// <summary>
    /// The column names must be present in every result set passed to this method. All of the list
    /// methods below reuse it, so each of their procedures must return the full vendor column set.
    /// </summary>
    protected override void PopulateEntityFromReader(NullableDataReader reader, Vendor entity)
    {
      base.PopulateEntityFromReader(reader, entity);
      entity.SiteId = reader.GetInt32("site_id");
      entity.Name = reader.GetString("vendor_name");
      entity.Rank = reader.GetInt32("rank");
      entity.HasImage = reader.GetBoolean("has_image");
      // parent_vendor_id is the only nullable column read here. A NULL value leaves ParentVendorId
      // without a value.
      entity.ParentVendorId = reader.GetNullableInt32("parent_vendor_id");
      entity.KeyWords = reader.GetString("vendor_keywords");
      entity.InternalName = reader.GetString("internal_name");
      entity.Description = reader.GetString("description");
    }

    /// <summary>
    /// Gets vendors by product id.
    /// </summary>
    /// <param name="productId">
    /// The product Id.
    /// </param>
    /// <returns>
    /// Returns a VendorCollection instance.
    /// </returns>
    public VendorCollection GetVendorsByProductId(int productId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetVendorByProductIdList");
      database.AddInParameter(command, "id", DbType.Int32, productId);

      VendorCollection result = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          result.Add(entity);
        }
      }

      return result;
    }

    /// <summary>
    /// Gets public vendors by category id.
    /// </summary>
    /// <param name="categoryId">
    /// The category id.
    /// </param>
    /// <returns>
    /// Returns a VendorCollection instance.
    /// </returns>
    public VendorCollection GetPublicVendorsByCategoryId(int categoryId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetVendorByCategoryIdList");
      database.AddInParameter(command, "id", DbType.Int32, categoryId);

      VendorCollection result = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          result.Add(entity);
        }
      }

      return result;
    }

    /// <summary>
    /// Gets public vendors by category id, and applies specified sorting.
    /// </summary>
    /// <param name="categoryId">
    /// The category id.
    /// </param>
    /// <returns>
    /// Returns a VendorCollection instance.
    /// </returns>
    public VendorCollection GetVendorsByCategoryIdWithSorting(int categoryId, string sortBy)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetVendorByCategoryIdListWithSorting");
      database.AddInParameter(command, "id", DbType.Int32, categoryId);
      database.AddInParameter(command, "sortBy", DbType.String, sortBy);

      VendorCollection result = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          result.Add(entity);
        }
      }

      return result;
    }

    /// <summary>
    /// Gets public vendors by site id, and applies specified sorting.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="sortBy">
    /// The sort by criteria.
    /// </param>
    /// <returns>
    /// Returns a VendorCollection instance.
    /// </returns>
    public VendorCollection GetVendorsBySiteId(int siteId, string sortBy)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetVendorList");
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      database.AddInParameter(command, "sortBy", DbType.String, sortBy);

      VendorCollection result = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          result.Add(entity);
        }
      }

      return result;
    }

    /// <summary>
    /// Gets VendorProductCounts instance that contains aggregated data of the count of product ranks
    /// for a particular vendor
    /// </summary>
    /// <param name="vendorId">
    /// The vendor id.
    /// </param>
    /// <returns>
    /// Returns a VendorProductCounts instance
    /// </returns>
    public VendorProductCounts GetVendorProductCountByProductRank(int vendorId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorProductCountByProductRankList");
      database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

      // An instance is always returned, even when no rows come back. Compare this with
      // GetVendorProductSummary, which returns null in that case.
      VendorProductCounts entity = new VendorProductCounts();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          int rank = reader.GetInt32("rank");
          // Each returned row holds one rank and its product count. Ranks outside the four listed
          // cases are ignored, and a rank with no row keeps the property's default value.
          switch (rank)
          {
            case (int)Rank.Minimized:
              entity.MinimizedCount = reader.GetInt32("count");
              break;
            case (int)Rank.Standard:
              entity.StandardCount = reader.GetInt32("count");
              break;
            case (int)Rank.Featured:
              entity.FeaturedCount = reader.GetInt32("count");
              break;
            case (int)Rank.FeaturedPlus:
              entity.FeaturedPlusCount = reader.GetInt32("count");
              break;
          }
        }
      }

      return entity;
    }

    /// <summary>
    /// Gets non-paying vendors by category Id.
    /// </summary>
    /// <param name="categoryId">
    /// The category id.
    /// </param>
    /// <param name="startRowIndex">
    /// The start row index.
    /// </param>
    /// <param name="endRowIndex">
    /// The end row index.
    /// </param>
    /// <returns>
    /// Returns a VendorCollection instance.
    /// </returns>
    public VendorCollection GetNonpayingVendors(int categoryId, int startRowIndex, int endRowIndex)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetNonPayingVendorByCategoryIdList");

      database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
      database.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
      database.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);

      // The size of 4 bytes matches Int32. TotalCount receives the number of all matching rows,
      // not only the rows in the requested range.
      database.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

      VendorCollection entityCollection = new VendorCollection();

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entityCollection.Add(entity);
        }
      }

      // The out parameter is read only after the using block has closed the reader, because its
      // value is not available while rows are still being read. The cast throws if the procedure
      // returns NULL for totalRowCount.
      entityCollection.TotalCount = (int)database.GetParameterValue(command, "totalRowCount");

      return entityCollection;
    }

    /// <summary>
    /// Gets All non-paying vendors by category Id.
    /// </summary>
    /// <param name="categoryId">
    /// The category id.
    /// </param>
    /// <returns>
    /// Returns a VendorCollection instance.
    /// </returns>
    public VendorCollection GetAllNonpayingVendors(int categoryId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetAllNonPayingVendorByCategoryIdList");

      database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

      VendorCollection entityCollection = new VendorCollection();

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entityCollection.Add(entity);
        }
      }

      return entityCollection;
    }

    /// <summary>
    /// Gets manufacturer for the specified product.
    /// </summary>
    /// <param name="productId">
    /// The product Id.
    /// </param>
    /// <returns>
    /// Returns a Vendor instance.
    /// </returns>
    public Vendor GetManufacturer(int productId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetVendorByProductIdManufacturerDetail");
      database.AddInParameter(command, "productId", DbType.Int32, productId);

      Vendor entity = null;

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        // Only the first row is used and any further rows are ignored. The method returns null
        // when the product has no manufacturer row.
        if (reader.Read())
        {
          entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
        }
      }

      return entity;
    }

    /// <summary>
    /// Gets vendors by site id, criterion and applies select Limit.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="value">
    /// The criterion.
    /// </param>
    /// <param name="isEnabled">
    /// Whether the vendor is enabled.
    /// </param>
    /// <param name="selectLimit">
    /// The select limit.
    /// </param>
    /// <returns>
    /// Returns a VendorCollection instance.
    /// </returns>
    public VendorCollection GetVendorsBySiteIdLikeVendorName(int siteId, string value, bool? isEnabled, int selectLimit)
    {
      Database database = DatabaseFactory.CreateDatabase();

      DbCommand command =
        database.GetStoredProcCommand("adminProduct_GetVendorsBySiteIdLikeVendorName");

      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      database.AddInParameter(command, "value", DbType.String, value);
      // A null isEnabled is sent as a database NULL. The procedure decides whether NULL means no
      // filter on enabled state.
      database.AddInParameter(command, "isEnabled", DbType.Boolean, isEnabled);
      // selectLimit caps how many rows the procedure returns.
      database.AddInParameter(command, "selectLimit", DbType.Int32, selectLimit);

      VendorCollection entityCollection = new VendorCollection();

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entityCollection.Add(entity);
        }
      }

      return entityCollection;
    }

    /// <summary>
    /// Gets vendors by site id, criterion and applies select Limit.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="value">
    /// The criterion.
    /// </param>
    /// <param name="isEnabled">
    /// Whether the vendor is enabled.
    /// </param>
    /// <param name="selectLimit">
    /// The select limit.
    /// </param>
    /// <param name="parentVendorIdOnly">
    /// Whether Select parent vendors only
    /// </param>
    /// <returns>
    /// Returns a VendorCollection instance.
    /// </returns>
    public VendorCollection GetParentVendorsBySiteIdLikeVendorName(
      int siteId, string value, bool? isEnabled, int selectLimit, bool parentVendorIdOnly)
    {
      Database database = DatabaseFactory.CreateDatabase();

      DbCommand command =
        database.GetStoredProcCommand("adminProduct_GetParentVendorsBySiteIdLikeVendorName");

      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      database.AddInParameter(command, "value", DbType.String, value);
      database.AddInParameter(command, "isEnabled", DbType.Boolean, isEnabled);
      database.AddInParameter(command, "selectLimit", DbType.Int32, selectLimit);
      database.AddInParameter(command, "parentVendorIdOnly", DbType.Boolean, parentVendorIdOnly);

      VendorCollection entityCollection = new VendorCollection();

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entityCollection.Add(entity);
        }
      }

      return entityCollection;
    }

    /// <summary>
    /// Deletes all vendors in a site.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    public void DeleteVendors(int siteId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_DeleteVendorBySiteIdList");
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      // This deletes every vendor for the site in a single call, and nothing is returned to the
      // caller.
      database.ExecuteNonQuery(command);
    }

    /// <summary>
    /// Get Vendors with paging
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="sortBy">
    /// Specified the way of sorting.
    /// </param>
    /// <param name="sortOrder">
    /// Specified the order of sorting.
    /// </param>
    /// <param name="startIndex">
    /// start index
    /// </param>
    /// <param name="endIndex">
    /// end index
    /// </param>
    /// <param name="search">
    /// search key
    /// </param>
    /// <returns>
    /// List of Vendors.
    /// </returns>
    public VendorCollection GetVendors(int siteId, string sortBy, string sortOrder,
    int startIndex, int endIndex, string search)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorBySiteIdSortedPageList");
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      database.AddInParameter(command, "sortBy", DbType.String, sortBy);
      database.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
      database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
      database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
      // The search parameter is left off entirely when search is null or empty. The procedure must
      // therefore give @search a default value.
      if (!string.IsNullOrEmpty(search))
      {
        database.AddInParameter(command, "search", DbType.String, search);
      }

      // numberOfRows carries the unpaged total. It is read only after the reader closes, and the
      // cast throws if the procedure returns NULL.
      database.AddOutParameter(command, "numberOfRows", DbType.Int32, 4);
      VendorCollection entityCollection = new VendorCollection();

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entityCollection.Add(entity);
        }
      }

      entityCollection.TotalCount = (int)database.GetParameterValue(command, "numberOfRows");
      return entityCollection;
    }

    /// <summary>
    /// Get number of filtered vendors.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="search">
    /// Search criteria.
    /// </param>
    /// <param name="numberOfItems">
    /// number of items.
    /// </param>
    /// <returns>
    /// List of vendors.
    /// </returns>
    public VendorCollection GetFilteredVendors(int siteId, string search, int numberOfItems)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorsBySiteIdSearchList");
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);

      database.AddInParameter(command, "search", DbType.String, search);
      database.AddInParameter(command, "numberOfItems", DbType.Int32, numberOfItems);

      VendorCollection entityCollection = new VendorCollection();

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entityCollection.Add(entity);
        }
      }

      return entityCollection;
    }

    /// <summary>
    /// Get a Count of live products of the vendor.
    /// </summary>
    /// <param name="vendor">
    /// The vendor.
    /// </param>
    /// <returns>
    /// int count of products.
    /// </returns>
    public int GetVendorLiveProductCount(Vendor vendor)
    {
      Database database = DatabaseFactory.CreateDatabase();
      // This name carries the "dbo." schema prefix, unlike the other procedure names in this
      // class.
      string sqlCmd = "dbo.adminProduct_GetVendorLiveProductCountBySiteId";
      DbCommand command = database.GetStoredProcCommand(sqlCmd);
      // vendor must not be null, and both its SiteId and Id are sent.
      database.AddInParameter(command, "siteId", DbType.Int32, vendor.SiteId);
      database.AddInParameter(command, "vendorId", DbType.Int32, vendor.Id);

      // ExecuteScalar returns null when there is no row, or DBNull for a NULL value, and either
      // makes this unboxing cast throw. The procedure must always return an int.
      int count = (int)database.ExecuteScalar(command);
      return count;
    }

    /// <summary>
    /// Gets the offline product count for a site id, vendor id and product category id.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <param name="vendorId">The vendor id.</param>
    /// <param name="categoryId">The product category id.</param>
    /// <returns>Returns an integer.</returns>
    public int GetOfflineProductCountBySiteIdVendorIdCategoryId(int siteId, int vendorId, int categoryId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      string sqlCmd = "adminProduct_GetOfflineProductCountBySiteIdVendorIdCategoryId";
      DbCommand command = database.GetStoredProcCommand(sqlCmd);
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
      database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

      // The unboxing cast throws unless the procedure returns a non-null int in the first column
      // of the first row.
      int count = (int)database.ExecuteScalar(command);
      return count;
    }

    /// <summary>
    /// Get Vendors by parent vendor id.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="parentVendorId">
    /// The ParentVendor id.
    /// </param>
    /// <returns>
    /// List of child Vendors.
    /// </returns>
    public VendorCollection GetChildVendorsBySiteId(int siteId, int parentVendorId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminVendor_GetChildVendorsByParentVendor");
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      // The id is sent as DbType.String even though it is an int, so the procedure receives its
      // text form, for example 42 becomes "42".
      database.AddInParameter(command, "parentVendorId", DbType.String, parentVendorId);

      VendorCollection vendorCollection = new VendorCollection();

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor vendor = new Vendor();
          this.PopulateEntityFromReader(reader, vendor);
          vendorCollection.Add(vendor);
        }
      }

      return vendorCollection;
    }

    /// <summary>
    /// Get Vendors by list of parent vendor ids.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="parentVendorIds">
    /// Comma separated string of the parent Vendor ids.
    /// </param>
    /// <returns>
    /// Returns a Dictionary collection of lists of child Vendors.
    /// </returns>
    public Dictionary<int, VendorCollection> GetChildVendorsByParentVendors(int siteId, string parentVendorIds)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminVendor_GetChildVendorsByParentVendors");
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      // parentVendorIds is a comma-separated list that is sent unparsed, and the procedure splits
      // it.
      database.AddInParameter(command, "parentVendorIds", DbType.String, parentVendorIds);

      Dictionary<int, VendorCollection> vendorCollection = new Dictionary<int, VendorCollection>();

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        // Rows are grouped by parent vendor id. A parent that has no children gets no key, so
        // callers must use ContainsKey or TryGetValue rather than the indexer.
        while (reader.Read())
        {
          Vendor vendor = new Vendor();
          this.PopulateEntityFromReader(reader, vendor);

          // ParentVendorId is nullable, and .Value throws InvalidOperationException for a row
          // whose parent_vendor_id is NULL. Every row returned by this procedure must therefore
          // carry a parent id.
          if (!vendorCollection.ContainsKey(vendor.ParentVendorId.Value))
          {
            vendorCollection.Add(vendor.ParentVendorId.Value, new VendorCollection());
          }

          vendorCollection[vendor.ParentVendorId.Value].Add(vendor);
        }
      }

      return vendorCollection;
    }

    /// <summary>
    /// Get Vendors for the provided vendor Id's.
    /// </summary>
    /// <param name="vendorIds">
    /// Comma separated string of vendor ids.
    /// </param>
    /// <returns>
    /// List of Vendors.
    /// </returns>
    public VendorCollection GetVendorsByIds(string vendorIds)
    {
      Database database = DatabaseFactory.CreateDatabase();
      string sqlCmd = "publicProduct_GetVendorDetailByVendorIds";
      DbCommand command = database.GetStoredProcCommand(sqlCmd);
      database.AddInParameter(command, "vendorIds", DbType.String, vendorIds);

      VendorCollection entityCollection = new VendorCollection();

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entityCollection.Add(entity);
        }
      }

      return entityCollection;
    }

    /// <summary>
    /// Get Vendor and product count information for one page of vendors.
    /// </summary>
    /// <param name="parameter">
    /// Query parameters.
    /// </param>
    /// <returns>
    /// Collection of Vendor Product summary.
    /// </returns>
    public VendorProductSummaryCollection GetVendorInformation(VendorListQueryParameter parameter)
    {
      // The builder produces the whole SQL text, and publicPlatform_ExecuteSqlWithTotalCount runs
      // it. The columns that PopulateEntityFromReader reads, plus the count columns below, must
      // all be present in that generated query.
      VendorListQueryBuilder queryBuilder = new VendorListQueryBuilder(parameter);

      Database database = DatabaseFactory.CreateDatabase();
      // The output parameter is read only after the reader is disposed. Output values are not
      // filled in until the result set has been fully consumed and closed.
      DbCommand command = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
      database.AddInParameter(command, "query", DbType.String, queryBuilder.BuildQueryWithProductCount());
      database.AddOutParameter(command, "totalCount", DbType.Int32, 4);

      VendorProductSummaryCollection entityCollection = new VendorProductSummaryCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor vendor = new Vendor();
          this.PopulateEntityFromReader(reader, vendor);

          VendorProductCounts count = new VendorProductCounts();
          count.FeaturedCount = reader.GetInt32("featured");
          count.FeaturedPlusCount = reader.GetInt32("featured_plus");
          count.StandardCount = reader.GetInt32("standard");
          count.MinimizedCount = reader.GetInt32("minimized");
          count.LiveProductCount = reader.GetInt32("live_total");

          VendorProductSummary entity = new VendorProductSummary();
          entity.VendorInfo = vendor;
          entity.VendorProductCountInfo = count;

          entityCollection.Add(entity);
        }
      }

      // This cast throws if the procedure leaves totalCount as DBNull. The query must always
      // assign it.
      entityCollection.TotalCount = (int)database.GetParameterValue(command, "totalCount");

      return entityCollection;
    }

    /// <summary>
    /// Get Vendor for one page of vendors.
    /// </summary>
    /// <param name="parameter">
    /// Query parameters.
    /// </param>
    /// <returns>
    /// Collection of vendors.
    /// </returns>
    public VendorCollection GetVendors(VendorListQueryParameter parameter)
    {
      // BuildQuery is expected to reference @param1 whenever VendorName is set. The name is bound
      // as a parameter and not placed into the SQL text.
      VendorListQueryBuilder queryBuilder = new VendorListQueryBuilder(parameter);

      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
      database.AddInParameter(command, "query", DbType.String, queryBuilder.BuildQuery());

      // The param1 parameter is added only when a name is given. When the name is null or empty,
      // the generated query must not reference @param1, or execution will fail.
      if (!string.IsNullOrEmpty(parameter.VendorName))
      {
        database.AddInParameter(command, "param1", DbType.String, parameter.VendorName);
      }

      database.AddOutParameter(command, "totalCount", DbType.Int32, 4);

      VendorCollection entityCollection = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor vendor = new Vendor();
          this.PopulateEntityFromReader(reader, vendor);
          entityCollection.Add(vendor);
        }
      }

      entityCollection.TotalCount = (int)database.GetParameterValue(command, "totalCount");

      return entityCollection;
    }

    /// <summary>
    /// Get product summary for one Vendor.
    /// </summary>
    /// <param name="vendorId">
    /// Vendor Id.
    /// </param>
    /// <returns>
    /// Vendor product counts.
    /// </returns>
    public VendorProductCounts GetVendorProductSummary(int vendorId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorProductCountDetail");

      database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

      // The count columns here use different names from the rank-based query, for example
      // "minimized" instead of a rank row and "lpc" for the live count.
      VendorProductCounts entity = null;
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        // Only the first row is read. If the vendor has no row, the method returns null instead of
        // an instance with zero counts.
        if (reader.Read())
        {
          entity = new VendorProductCounts();
          entity.VendorId = reader.GetInt32("vendor_id");
          entity.MinimizedCount = reader.GetInt32("minimized");
          entity.StandardCount = reader.GetInt32("standard");
          entity.FeaturedCount = reader.GetInt32("featured");
          entity.FeaturedPlusCount = reader.GetInt32("featured_plus");
          entity.LiveProductCount = reader.GetInt32("lpc");
        }
      }

      return entity;
    }

    public Dictionary<int, VendorCollection> GetVendorsByProductIds(string productIds)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorsByProductIds");
      database.AddInParameter(command, "productIds", DbType.String, productIds);

      Dictionary<int, VendorCollection> entities = new Dictionary<int, VendorCollection>();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          int keyProductId = reader.GetInt32("product_id");

          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);

          // Rows are grouped by their product_id column. A product with no vendors gets no key in
          // the dictionary.
          if (entities.ContainsKey(keyProductId))
          {
            entities[keyProductId].Add(entity);
          }
          else
          {
            entities[keyProductId] = new VendorCollection();
            entities[keyProductId].Add(entity);
          }
        }
      }

      return entities;
    }

    /// <summary>
    /// Gets the category  vendors by category ids.
    /// </summary>
    /// <param name="categoryIds">The category ids.</param>
    /// <returns>Returns a dictionary collection.</returns>
    public Dictionary<int, VendorCollection> GetCategoryVendorsByCategoryIds(string categoryIds)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminCategory_GetCategoryVendorsByCategoryIds");
      database.AddInParameter(command, "categoryIds", DbType.String, categoryIds);

      Dictionary<int, VendorCollection> entities = new Dictionary<int, VendorCollection>();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          int keyCategoryId = reader.GetInt32("category_id");

          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);

          // Rows are grouped by category_id. A category with no vendors gets no key.
          if (entities.ContainsKey(keyCategoryId))
          {
            entities[keyCategoryId].Add(entity);
          }
          else
          {
            entities[keyCategoryId] = new VendorCollection();
            entities[keyCategoryId].Add(entity);
          }
        }
      }

      return entities;
    }

    public VendorLeadCountCollection GetVendorLeadSummary(int vendorId, int siteId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminPlatform_GetVendorLeadCount");

      database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);

      VendorLeadCountCollection entityCollection = new VendorLeadCountCollection();
      VendorLeadCounts entity = null;
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          entity = new VendorLeadCounts();
          // VendorId is taken from the argument because the result rows carry only the action id,
          // name and count.
          entity.VendorId = vendorId;
          entity.ActionId = reader.GetInt32("id");
          entity.ActionName = reader.GetString("name");
          entity.LeadCount = reader.GetInt32("lead_count");
          entityCollection.Add(entity);
        }
      }

      return entityCollection;
    }

    public VendorArticleCountCollection GetVendorArticleSummary(int vendorId, int siteId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminPlatform_GetVendorArticleCount");

      database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);

      VendorArticleCountCollection entityCollection = new VendorArticleCountCollection();
      VendorArticleCounts entity = null;
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          entity = new VendorArticleCounts();
          // VendorId is taken from the argument because the result rows carry only the article
          // type id, name and count.
          entity.VendorId = vendorId;
          entity.ArticleTypeId = reader.GetInt32("id");
          entity.ArticleTypeName = reader.GetString("article_type");
          entity.ArticleCount = reader.GetInt32("article_count");
          entityCollection.Add(entity);
        }
      }

      return entityCollection;
    }

    /// <summary>
    /// Get the count of products, for a vendor, that have a model defined.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <param name="vendorId">The vendor id</param>
    /// <returns>Returns the count.</returns>
    public int GetModelCountBySiteIdVendorId(int siteId, int vendorId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorProductModelCount");

      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

      // The cast throws if the scalar result is null or DBNull.
      int count = (int)database.ExecuteScalar(command);
      return count;
    }

    /// <summary>
    /// Get the count of enabled products, for a vendor, that have a model defined.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <param name="vendorId">The vendor id</param>
    /// <returns>Returns the count.</returns>
    public int GetEnableModelCountBySiteIdVendorId(int siteId, int vendorId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_GetEnableVendorProductModelCount");

      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

      // The cast throws if the scalar result is null or DBNull.
      int count = (int)database.ExecuteScalar(command);
      return count;
    }

    /// <summary>
    /// This runs the same procedure as GetVendorsByIds, but the result is keyed by vendor id
    /// instead of kept as a list in row order.
    /// </summary>
    public Dictionary<int, Vendor> GetVendors(string vendorIds)
    {
      Database database = DatabaseFactory.CreateDatabase();
      string sqlCmd = "publicProduct_GetVendorDetailByVendorIds";
      DbCommand command = database.GetStoredProcCommand(sqlCmd);
      database.AddInParameter(command, "vendorIds", DbType.String, vendorIds);

      Dictionary<int, Vendor> entityCollection = new Dictionary<int, Vendor>();

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          // The indexer assignment keeps only the last row for each vendor id. If the procedure
          // returns duplicate ids, the earlier rows are silently replaced.
          entityCollection[entity.Id] = entity;
        }
      }

      return entityCollection;
    }

    /// <summary>
    /// Get Parent Vendors with Products in the provided category id and list of countries that the vendor ships to.
    /// </summary>
    /// <param name="categoryId">
    /// The category id.
    /// </param>
    /// <param name="location">
    /// The location.
    /// </param>
    /// <returns>
    /// Returns Collection of vendors.
    /// </returns>
    public VendorCollection GetParentVendorsByCategoryId(int categoryId, GeoLocation location)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetParentVendorByCategoryIdList");

      database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
      // The location is split into four 64-bit country flag values that are passed through
      // unchanged. location must not be null.
      database.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
      database.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
      database.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
      database.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);

      VendorCollection result = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          result.Add(entity);
        }
      }

      return result;
    }

    /// <summary>
    /// Get Vendor Associated Product Id list 
    /// </summary>
    /// <param name="vendorId">
    /// Vendor Id.
    /// </param>
    /// <returns>
    /// Collection of Product id.
    /// </returns>
    public List<int> GetVendorAssociatedProductIdList(int vendorId, int startIndex, int endIndex)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminContent_GetVendorAssociatedProducts");

      database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
      database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
      database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

      List<int> entityCollection = new List<int>();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          // Only the product_id column is read from each row. The rows are already paged by
          // startIndex and endIndex in the procedure.
          int productId = 0;
          productId = reader.GetInt32("product_id");
          entityCollection.Add(productId);
        }
      }

      return entityCollection;
    }

    public VendorCollection GetOfficeSetupVendorsByActionId(int actionId, int siteId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetOfficeSetupVendorsByActionId");

      database.AddInParameter(command, "actionId", DbType.Int32, actionId);
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);

      VendorCollection entityCollection = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entityCollection.Add(entity);
        }
      }

      return entityCollection;
    }

    /// <summary>
    /// Get Vendor with paging that has not been indexed in the search engine for a specific site.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="startIndex">
    /// Vendor starting index.
    /// </param>
    /// <param name="endIndex">
    /// Vendor ending index.
    /// </param>
    /// <returns>
    /// List of Vendors.
    /// </returns>
    public VendorCollection GetUnindexedVendorsWithPaging(int siteId, int startIndex, int endIndex)
    {
      Database database = DatabaseFactory.CreateDatabase();
      // The paging bounds are passed to the procedure. Unlike the other paged methods, no total
      // count is returned.
      DbCommand command = database.GetStoredProcCommand("adminPlatform_GetUnindexedVendorsBySiteIdWithPagingList");
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
      database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

      VendorCollection entityCollection = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entityCollection.Add(entity);
        }
      }

      return entityCollection;
    }

    /// <summary>
    /// Get Vendors with paging
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="sortBy">
    /// Specifies the way of sorting.
    /// </param>
    /// <param name="startIndex">
    /// Vendor starting index.
    /// </param>
    /// <param name="endIndex">
    /// Vendor ending index.
    /// </param>
    /// <param name="search">
    /// search key
    /// </param>
    /// <param name="sortOrder">
    /// sort order
    /// </param>
    /// <returns>
    /// List of Vendors.
    /// </returns>
    public VendorCollection GetVendorsBySiteIdSortOrderSortBySearchPageList(int siteId, string sortBy,
      string sortOrder, int startIndex, int endIndex, string search)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorBySiteIdSearchSortedPageList");
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      database.AddInParameter(command, "sortBy", DbType.String, sortBy);

      // A null or empty sortOrder falls back to ascending before the value is sent. The GetVendors
      // overload that takes the same arguments has no such fallback.
      if (string.IsNullOrEmpty(sortOrder))
      {
        sortOrder = "asc";
      }

      database.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
      database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
      database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
      // As in GetVendors, search is omitted when empty, which relies on @search having a default
      // value in the procedure.
      if (!string.IsNullOrEmpty(search))
      {
        database.AddInParameter(command, "search", DbType.String, search);
      }

      database.AddOutParameter(command, "numberOfRows", DbType.Int32, 4);

      VendorCollection entityCollection = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entityCollection.Add(entity);
        }
      }

      // This cast throws InvalidCastException if numberOfRows comes back as DBNull.
      entityCollection.TotalCount = (int)database.GetParameterValue(command, "numberOfRows");
      return entityCollection;
    }

    /// <summary>
    /// Get Vendors with products in the provided category id.
    /// </summary>
    /// <param name="categoryId">
    /// The category id.
    /// </param>
    /// <returns>
    /// Returns Collection of vendors.
    /// </returns>
    public VendorCollection GetVendorsByCategoryId(int categoryId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorByCategoryIdList");

      database.AddInParameter(command, "id", DbType.Int32, categoryId);

      VendorCollection result = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          result.Add(entity);
        }
      }

      return result;
    }

    /// <summary>
    /// Gets manufacturers by comma seperated product ids.
    /// </summary>
    /// <param name="productIdList">Comma seperated product ids.</param>
    /// <returns>Returns a VendorCollection instance.</returns>
    public VendorCollection GetManufacturersByProductIdList(string productIdList)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetManufacturersByProductIdList");
      database.AddInParameter(command, "productIds", DbType.String, productIdList);

      VendorCollection result = new VendorCollection();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          result.Add(entity);
        }
      }

      return result;
    }

    /// <summary>
    /// Gets the count of non paying vendors by category id.
    /// </summary>
    /// <param name="categoryId">The category id.</param>
    /// <returns>Returns the vendor count.</returns>
    public int GetNonePayingVendorCount(int categoryId)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = 
        database.GetStoredProcCommand("publicProduct_GetNonPayingVendorCountByCategoryId");

      database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

      // The count defaults to 0 when the procedure returns no row.
      int vendorCount = 0;
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        if (reader.Read())
        {
          vendorCount = reader.GetInt32("count");
        }
      }

      return vendorCount;
    }

    /// <summary>
    /// Gets the vendors with a tabbed profile.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <returns>VendorCollection</returns>
    public VendorCollection GetTabbedVendors(int siteId)
    {
      VendorCollection entities = new VendorCollection();

      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("publicProduct_GetVendorsWithTabbedProfile");
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);

      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);
          entities.Add(entity);
        }
      }

      return entities;
    }

    /// <summary>
    /// Gets all vendors for a list of product Ids
    /// </summary>
    /// <param name="productIds">
    /// List of Product Ids
    /// </param>
    /// <returns>
    /// Returns a dictionary of vendor collection for each product id
    /// </returns>
    public Dictionary<int, VendorCollection> GetAllVendorsByProductIds(string productIds)
    {
      Database database = DatabaseFactory.CreateDatabase();
      DbCommand command = database.GetStoredProcCommand("adminProduct_GetAllVendorsByProductIds");
      database.AddInParameter(command, "productIds", DbType.String, productIds);

      Dictionary<int, VendorCollection> entities = new Dictionary<int, VendorCollection>();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          int keyProductId = reader.GetInt32("product_id");

          Vendor entity = new Vendor();
          this.PopulateEntityFromReader(reader, entity);

          // Rows are grouped by product_id, and products without vendors are absent from the
          // result.
          if (entities.ContainsKey(keyProductId))
          {
            entities[keyProductId].Add(entity);
          }
          else
          {
            entities[keyProductId] = new VendorCollection();
            entities[keyProductId].Add(entity);
          }
        }
      }

      return entities;
    }

    /// <summary>
    /// Gets Vendor Ids for the provided Vendor Parameter
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="parameterType">
    /// Vendor Parameter Type
    /// </param>
    /// <returns>
    /// List of Vendor Ids.
    /// </returns>
    public List<int> GetVendorIdsBySpecificVendorParamter(int siteId, ParameterType parameterType)
    {
      Database database = DatabaseFactory.CreateDatabase();
      string sqlCmd = "adminVendor_GetVendorIdsBySpecificVendorParamter";
      DbCommand command = database.GetStoredProcCommand(sqlCmd);
      database.AddInParameter(command, "siteId", DbType.Int32, siteId);
      // The enum value is passed as its underlying integer id.
      database.AddInParameter(command, "parameterTypeId", DbType.Int32, parameterType);

      List<int> vendorIds = new List<int>();
      using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          int id = reader.GetInt32("id");
          vendorIds.Add(id);
        }
      }

      return vendorIds;
    }
  }
}
