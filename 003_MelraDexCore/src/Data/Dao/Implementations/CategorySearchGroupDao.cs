using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// This class represents a data access object for retrieving and manipulating CategorySearchGroup data.
    /// </summary>    
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class CategorySearchGroupDao : BaseDao<CategorySearchGroup>, ICategorySearchGroupDao
    {
        /// <summary>
        /// Gets the name of the CategorySearchGroup insert stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchGroup insert stored procedure.
        /// </value>
        protected override string InsertStoredProcedureName
        {
            // The update procedure receives every field listed in PopulateParametersFromEntity, so
            // a change to that list must be matched in the procedure.
            get { return "adminSearchCategory_AddCategorySearchGroup"; }
        }

        /// <summary>
        /// Gets the name of the CategorySearchGroup select stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchGroup select stored procedure.
        /// </value>
        protected override string SelectStoredProcedureName
        {
            get { return "publicSearchCategory_GetCategorySearchGroupDetail"; }
        }

        /// <summary>
        /// Gets the name of the CategorySearchGroup update stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchGroup update stored procedure.
        /// </value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminSearchCategory_UpdateCategorySearchGroup"; }
        }

        /// <summary>
        /// Gets the name of the CategorySearchGroup delete stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchGroup delete stored procedure.
        /// </value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminSearchCategory_DeleteCategorySearchGroup"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, CategorySearchGroup entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.CategoryId = reader.GetInt32("category_id");
            entity.SearchGroupId = reader.GetInt32("search_group_id");
            // The "sort_order" column fills SearchSortOrder, and the parameter written back under
            // the name "sortOrder" carries the same value.
            entity.SearchSortOrder = reader.GetInt32("sort_order");
            entity.Searchable = reader.GetBoolean("searchable");
            entity.MatrixPrefix = reader.GetString("matrix_prefix");
            entity.MatrixSuffix = reader.GetString("matrix_suffix");
            entity.IncludeAllOptions = reader.GetBoolean("include_all_options");
            entity.ExpandOnLoad = reader.GetBoolean("expand_on_load");
            entity.FilterSearchOptions = reader.GetBoolean("filter_search_options");
            entity.DisplayName = reader.GetString("display_name");
            // DisplayOptions is stored as a plain int and passed the same way;
            // GetCategorySearchGroupsByCategoryIdDisplayOption filters on this value.
            entity.DisplayOptions = reader.GetInt32("display_options");
            // css_width is read as a double and written with DbType.Double, so the column and the
            // procedure parameter must stay floating point.
            entity.CssWidth = reader.GetDouble("css_width");
            entity.SendToMatrix = reader.GetBoolean("send_to_matrix");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(
            Database db, DbCommand command, CategorySearchGroup entity)
        {
            // The base parameters come first, and the thirteen parameters below must keep the
            // names the procedures expect; order does not matter because parameters are bound by
            // name.
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "categoryId", DbType.Int32,
                entity.CategoryId);
            db.AddInParameter(command, "searchGroupId", DbType.Int32,
                entity.SearchGroupId);
            db.AddInParameter(command, "sortOrder", DbType.Int32,
                entity.SearchSortOrder);
            db.AddInParameter(command, "searchable", DbType.Boolean,
                entity.Searchable);
            db.AddInParameter(command, "matrixPrefix", DbType.String,
                entity.MatrixPrefix);
            db.AddInParameter(command, "matrixSuffix", DbType.String,
                entity.MatrixSuffix);
            db.AddInParameter(command, "includeAllOptions", DbType.Boolean,
                entity.IncludeAllOptions);
            db.AddInParameter(command, "expandOnLoad", DbType.Boolean,
                entity.ExpandOnLoad);
            db.AddInParameter(command, "filterSearchOptions", DbType.Boolean,
                entity.FilterSearchOptions);
            db.AddInParameter(command, "displayName", DbType.String,
                entity.DisplayName);
            db.AddInParameter(command, "displayOptions", DbType.Int32,
                entity.DisplayOptions);
            db.AddInParameter(command, "cssWidth", DbType.Double,
                entity.CssWidth);
            db.AddInParameter(command, "sendToMatrix", DbType.Boolean,
                entity.SendToMatrix);
        }

        /// <summary>
        /// Gets the category search groups by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns>
        /// Category search group collection.
        /// </returns>
        public CategorySearchGroupCollection GetCategorySearchGroupsByCategoryId(int categoryId)
        {
            // The procedure returns the rows together with a totalCount output parameter that is
            // read after the reader is closed.
            Database db = DatabaseFactory.CreateDatabase();

            DbCommand command = db.GetStoredProcCommand(
                "publicSearchCategory_GetCategorySearchGroupsByCategoryIdList");

            // add input parameters
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            // add output parameters
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            CategorySearchGroupCollection categorySearchGroups = new CategorySearchGroupCollection();

            using (NullableDataReader reader =
                new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CategorySearchGroup categorySearchGroup = new CategorySearchGroup();

                    PopulateEntityFromReader(reader, categorySearchGroup);

                    categorySearchGroups.Add(categorySearchGroup);
                }
            }

            // Read after the reader is disposed, because output parameters are filled only once
            // the result set has been closed; a DBNull value makes the cast throw.
            categorySearchGroups.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return categorySearchGroups;
        }

        /// <summary>
        /// Deletes the category search groups by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        public void DeleteCategorySearchGroupsByCategoryId(int categoryId)
        {
            // Removes all search groups for the category in a single procedure call.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "adminSearchCategory_DeleteCategorySearchGroupsByCategoryId");

            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the category search groups by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteCategorySearchGroupsBySiteId(int siteId)
        {
            // Removes the search groups for every category on the site in one call.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "adminSearchCategory_DeleteCategorySearchGroupsBySiteId");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the category search groups by category id display option.
        /// </summary>
        /// <param name="categoryIds">The category ids.</param>
        /// <param name="displayOption">The display option.</param>
        public CategorySearchGroupCollection GetCategorySearchGroupsByCategoryIdDisplayOption(string categoryIds, int displayOption)
        {
            // Unlike GetCategorySearchGroupsByCategoryId, no totalCount output is requested here,
            // so TotalCount on the returned collection is never set by this method.
            Database db = DatabaseFactory.CreateDatabase();

            DbCommand command = db.GetStoredProcCommand("publicSearchCategory_GetCategorySearchGroupsByCategoryIdDisplayOption");
            // Several category ids go in as one string that the procedure splits; the separator
            // format is set by the procedure.
            db.AddInParameter(command, "categoryIds", DbType.String, categoryIds);
            db.AddInParameter(command, "displayOption", DbType.Int32, displayOption);

            CategorySearchGroupCollection categorySearchGroups = new CategorySearchGroupCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CategorySearchGroup categorySearchGroup = new CategorySearchGroup();

                    PopulateEntityFromReader(reader, categorySearchGroup);

                    categorySearchGroups.Add(categorySearchGroup);
                }
            }

            return categorySearchGroups;
        }
    }
}
