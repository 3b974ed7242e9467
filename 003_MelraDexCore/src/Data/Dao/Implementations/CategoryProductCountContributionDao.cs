using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Unlike the other DAOs shown, this one is internal and carries no caching interceptor
    /// attribute, and it overrides no delete procedure name.
    /// </summary>
    internal sealed class CategoryProductCountContributionDao : BaseDao<CategoryProductCountContribution>, ICategoryProductCountContributionDao
    {
        /// <summary>
        /// Gets the name of the CategoryProductCountContribution insert stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategoryProductCountContribution insert stored procedure.
        /// </value>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddCategoryProductCountContribution"; }
        }

        /// <summary>
        /// Gets the name of the CategoryProductCountContribution update stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategoryProductCountContribution update stored procedure.
        /// </value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateCategoryProductCountContribution"; }
        }

        /// <summary>
        /// Gets the name of the CategoryProductCountContribution select stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategoryProductCountContribution select stored procedure.
        /// </value>
        protected override string SelectStoredProcedureName
        {
            get { return "adminProduct_GetCategoryProductCountContributionDetail"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, CategoryProductCountContribution entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.CategoryId = reader.GetInt32("category_id");
            // Sub-category and product are nullable, so a contribution row may carry either, both
            // or neither of them.
            entity.SubcategoryId = reader.GetNullableInt32("sub_category_id");
            entity.ProductId = reader.GetNullableInt32("product_id");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command,
            CategoryProductCountContribution entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "categoryId", DbType.Int32,
                entity.CategoryId);
            // A null SubcategoryId or ProductId is passed on as it is; the procedure receives it
            // as a missing value rather than as zero.
            db.AddInParameter(command, "subCategoryId", DbType.Int32,
                entity.SubcategoryId);
            db.AddInParameter(command, "productId", DbType.Int32,
                entity.ProductId);
        }

        /// <summary>
        /// Deletes the category products count contribution.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteCategoryProductCountContributionBySiteId(int? siteId)
        {
            // The site id is nullable here, unlike the int site ids in the other DAOs, so a null
            // can reach the procedure and its meaning there is decided by the procedure.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "adminProduct_DeleteCategoryProductCountContributionBySiteId");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the Product Count For Category
        /// </summary>
        public int GetProductCountForCategory(int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command =
                db.GetStoredProcCommand("adminProduct_GetProductContributionCountByCategoryId");

            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            // Stays 0 when the procedure returns no row, so "no row" and "zero products" look the
            // same to the caller.
            int count = 0;

            using (NullableDataReader reader =
                new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    // The procedure must expose its result in a column named "count"; a renamed
                    // column would fail here at run time.
                    count = reader.GetInt32("count");
                }
            }

            return count;
        }

        /// <summary>
        /// Gets the Category product contribution
        /// </summary>
        public CategoryProductCountContribution GetCategoryProductContribution(int categoryId, int subCategoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command =
                db.GetStoredProcCommand("adminProduct_GetCategoryProductCountContributionByCategoryIdSubCategoryIdDetail");

            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "subCategoryId", DbType.Int32, subCategoryId);

            // Null when no contribution exists for this category and sub-category pair; only the
            // first matching row is used.
            CategoryProductCountContribution categoryProductCountContribution = null;

            using (NullableDataReader reader =
                new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    categoryProductCountContribution = new CategoryProductCountContribution();
                    PopulateEntityFromReader(reader, categoryProductCountContribution);
                }
            }

            return categoryProductCountContribution;
        }

        /// <summary>
        /// Truncates the category product count contributions.
        /// </summary>
        public void TruncateCategoryProductCountContributions()
        {
            // Empties the whole contribution table for every site, with no site id or other
            // parameter to narrow it.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_TruncateCategoryProductCountContributions");
            db.ExecuteNonQuery(command);
        }
    }
}
