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
    /// This class represents a data access object for retrieving and manipulating CategorySearchAspect data.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class CategorySearchAspectDao : BaseDao<CategorySearchAspect>, ICategorySearchAspectDao
    {
        /// <summary>
        /// Gets the name of the CategorySearchAspect insert stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchAspect insert stored procedure.
        /// </value>
        protected override string InsertStoredProcedureName
        {
            // These names must match procedures whose parameters are the ones added by
            // PopulateParametersFromEntity below, plus whatever the base class adds.
            get { return "adminSearchCategory_AddCategorySearchAspect"; }
        }

        /// <summary>
        /// Gets the name of the CategorySearchAspect select stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchAspect select stored procedure.
        /// </value>
        protected override string SelectStoredProcedureName
        {
            get { return "publicSearchCategory_GetCategorySearchAspect"; }
        }

        /// <summary>
        /// Gets the name of the CategorySearchAspect update stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchAspect update stored procedure.
        /// </value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminSearchCategory_UpdateCategorySearchAspect"; }
        }

        /// <summary>
        /// Gets the name of the CategorySearchAspect delete stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchAspect delete stored procedure.
        /// </value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminSearchCategory_DeleteCategorySearchAspect"; }
        }

        #region Entity Population

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, CategorySearchAspect entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.CategoryId = reader.GetInt32("category_id");
            // The "name" column fills AspectName, and the insert and update procedures take the
            // matching "name" parameter.
            entity.AspectName = reader.GetString("name");
            entity.PrefixText = reader.GetString("prefix_text");
            entity.SuffixText = reader.GetString("suffix_text");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, CategorySearchAspect entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "categoryId", DbType.Int32, entity.CategoryId);
            db.AddInParameter(command, "name", DbType.String, entity.AspectName);
            db.AddInParameter(command, "prefixText", DbType.String, entity.PrefixText);
            db.AddInParameter(command, "suffixText", DbType.String, entity.SuffixText);
        }

        #endregion

        /// <summary>
        /// Gets the search aspects by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns>
        /// Category search aspect collection.
        /// </returns>
        public CategorySearchAspectCollection GetSearchAspectsByCategoryId(int categoryId)
        {
            // The procedure reports a total count through an output parameter in addition to the
            // rows it returns.
            Database db = DatabaseFactory.CreateDatabase();

            DbCommand command = db.GetStoredProcCommand(
                "publicSearchCategory_GetSearchAspectsByCategoryId");

            // add input parameters
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            // add output parameters
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            CategorySearchAspectCollection searchAspects = new CategorySearchAspectCollection();

            // The reader is disposed at the end of the using block before the output parameter is
            // read, because ADO.NET fills output values only once the result set is closed.
            using (NullableDataReader reader =
                new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CategorySearchAspect searchAspect = new CategorySearchAspect();

                    PopulateEntityFromReader(reader, searchAspect);

                    searchAspects.Add(searchAspect);
                }
            }

            // Casting straight to int throws if the procedure leaves totalCount unset and it comes
            // back as DBNull.
            searchAspects.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return searchAspects;
        }

        /// <summary>
        /// Deletes the search aspects by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        public void DeleteSearchAspectsByCategoryId(int categoryId)
        {
            // Removes every aspect under the category in a single call; the aspect contents linked
            // to those aspects are not deleted by this method.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "adminSearchCategory_DeleteSearchAspectsByCategoryId");

            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the search aspects by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteSearchAspectsBySiteId(int siteId)
        {
            // Removes the aspects for a whole site; the contents have their own by-site delete in
            // the content DAO.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "adminSearchCategory_DeleteSearchAspectsBySiteId");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }
    }
}
