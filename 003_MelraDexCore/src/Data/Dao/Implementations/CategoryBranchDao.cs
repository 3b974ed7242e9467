/*
 * Reads and writes category branch records, each tying a category to a subcategory with a branch
 * type, display names, a sort order and visibility flags. The class carries the Interceptor
 * attribute naming CachingInterceptor. BaseDao gets the procedure names and the two mapping
 * overrides. The public methods add a lookup by category and subcategory pair, a list for one
 * category, and deletes by category or by site. Each method builds its own command from a new
 * Database, and all reads map rows through the same PopulateEntityFromReader.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Implementations
{
  [Interceptor(typeof(CachingInterceptor))]
  public sealed class CategoryBranchDao : BaseDao<CategoryBranch>, ICategoryBranchDao
  {
    #region Name of sp

    protected override string InsertStoredProcedureName
    {
      get
      {
        return "adminProduct_AddCategoryBranch";
      }
    }

    /// <summary>
    /// Override this method to return the select stored 
    /// procedure
    /// </summary>
    protected override string SelectStoredProcedureName
    {
      get
      {
        // The select procedure has the publicProduct prefix, while insert, update and delete use
        // adminProduct; every string must match an existing procedure name exactly.
        return "publicProduct_GetCategoryBranchDetail";
      }
    }

    /// <summary>
    /// Override this method to return the update stored 
    /// procedure
    /// </summary>
    protected override string UpdateStoredProcedureName
    {
      get
      {
        return "adminProduct_UpdateCategoryBranch";
      }
    }

    /// <summary>
    /// Override this method to return the delete stored 
    /// procedure
    /// </summary>
    protected override string DeleteStoredProcedureName
    {
      get
      {
        return "adminProduct_DeleteCategoryBranch";
      }
    }
    #endregion Name of sp

    #region Populate Stuff

    /// <summary>
    /// The branch type column is read as an int and cast to CategoryBranchType. A C# enum cast does
    /// not check the value against the defined members, so an id such as 3 becomes
    /// (CategoryBranchType)3 even if no member has that value. The column names here are snake_case
    /// and differ from the parameter names.
    /// </summary>
    protected override void PopulateEntityFromReader(NullableDataReader reader, CategoryBranch entity)
    {
      base.PopulateEntityFromReader(reader, entity);

      entity.CategoryId = reader.GetInt32("category_id");
      entity.SubcategoryId = reader.GetInt32("sub_category_id");
      entity.BranchType = (CategoryBranchType)reader.GetInt32("category_branch_type_id");
      entity.DisplayName = reader.GetString("display_name");
      entity.DisplayInDigestView = reader.GetBoolean("display_in_digest_view");
      entity.Hidden = reader.GetBoolean("hidden");
      entity.SortOrder = reader.GetInt32("sort_order");
      entity.JumpPageDisplayName = reader.GetString("jump_page_display_name");
    }

    /// <summary>
    /// The branch type is cast back to int, mirroring the cast in the reader, so the stored number
    /// survives a read and write round trip unchanged. The parameter names must match the insert
    /// and update procedures.
    /// </summary>
    protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, CategoryBranch entity)
    {
      base.PopulateParametersFromEntity(db, command, entity);

      db.AddInParameter(command, "categoryId", DbType.Int32, entity.CategoryId);
      db.AddInParameter(command, "subCategoryId", DbType.Int32, entity.SubcategoryId);
      db.AddInParameter(command, "categoryBranchTypeId", DbType.Int32, (int)entity.BranchType);
      db.AddInParameter(command, "displayName", DbType.String, entity.DisplayName);
      db.AddInParameter(command, "displayInDigestView", DbType.Boolean, entity.DisplayInDigestView);
      db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
      db.AddInParameter(command, "hidden", DbType.Boolean, entity.Hidden);
      db.AddInParameter(command, "jumpPageDisplayName", DbType.String, entity.JumpPageDisplayName);
    }

    #endregion Populate Stuff

    #region ICategoryBranchDao members

    /// <summary>
    /// Only the first row is read, and any further rows are ignored. If the procedure returns
    /// nothing, the method returns null, so callers must check for null before using the result.
    /// </summary>
    public CategoryBranch GetCategoryBranch(int categoryId, int subcategoryId)
    {
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand command = db.GetStoredProcCommand("publicProduct_GetCategoryBranchByCategoryIdSubCategoryId");

      db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
      db.AddInParameter(command, "subCategoryId", DbType.Int32, subcategoryId);

      CategoryBranch entity = null;

      using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
      {
        if (reader.Read())
        {
          entity = new CategoryBranch();
          this.PopulateEntityFromReader(reader, entity);
        }
      }

      return entity;
    }

    /// <summary>
    /// Deletes every branch for the given category id in one procedure call and returns no row
    /// count.
    /// </summary>
    public void DeleteCategoryBranchByCategoryId(int categoryId)
    {
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand command = db.GetStoredProcCommand("adminProduct_DeleteCategoryBranchByCategoryId");

      db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

      db.ExecuteNonQuery(command);
    }

    /// <summary>
    /// A site-wide delete that removes the branches through the site-scoped procedure. It takes
    /// only the site id.
    /// </summary>
    public void DeleteCategoryBranches(int siteId)
    {

      Database db = DatabaseFactory.CreateDatabase();

      System.Data.Common.DbCommand command = db.GetStoredProcCommand("adminProduct_DeleteCategoryBranchBySiteId");

      db.AddInParameter(command, "siteId", DbType.Int32, siteId);

      db.ExecuteNonQuery(command);
    }

    /// <summary>
    /// Maps every row for the category into a new entity. When no rows match, the result is an
    /// empty collection, never null.
    /// </summary>
    public CategoryBranchCollection GetParentCategoryBranchListForCategory(int categoryId)
    {
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand command = db.GetStoredProcCommand("adminProduct_GetCategoryBranchByCategoryIdList");

      db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

      CategoryBranchCollection collection = new CategoryBranchCollection();

      using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          CategoryBranch entity = new CategoryBranch();
          this.PopulateEntityFromReader(reader, entity);

          collection.Add(entity);
        }
      }

      return collection;
    }

    #endregion CategoryBranchDao members
  }
}
