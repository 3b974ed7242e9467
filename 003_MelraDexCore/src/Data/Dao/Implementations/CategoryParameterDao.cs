using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// This class represents a data access object for retrieving and manipulating CategoryParameter data.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class CategoryParameterDao : BaseDao<CategoryParameter>, ICategoryParameterDao
    {
        /// <summary>
        /// Gets the name of the CategoryParameter insert stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategoryParameter insert stored procedure.
        /// </value>
        protected override string InsertStoredProcedureName
        {
            // Insert, select, update and delete for this entity go through these four procedure
            // names; each must match a procedure that accepts the parameters added by
            // PopulateParametersFromEntity.
            get { return "adminProduct_AddCategoryParameter"; }
        }

        /// <summary>
        /// Gets the name of the CategoryParameter select stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategoryParameter select stored procedure.
        /// </value>
        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetCategoryParameterDetail"; }
        }

        /// <summary>
        /// Gets the name of the CategoryParameter update stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategoryParameter update stored procedure.
        /// </value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateCategoryParameter"; }
        }

        /// <summary>
        /// Gets the name of the CategoryParameter delete stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategoryParameter delete stored procedure.
        /// </value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteCategoryParameter"; }
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, CategoryParameter entity)
        {
            // The base parameters are added first, so the parameters added here sit alongside
            // whatever the base class contributes; a name that clashes with a base parameter would
            // be added twice.
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "categoryId", DbType.Int32,
                entity.CategoryId);
            db.AddInParameter(command, "parameterTypeId", DbType.Int32,
                entity.ParameterType);
            db.AddInParameter(command, "categoryParameterValue", DbType.String,
                entity.ParameterValue);
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, CategoryParameter entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.CategoryId = reader.GetInt32("category_id");
            // The stored integer is cast straight to ParameterType with no range check, so an id
            // with no matching enum member still yields a value, just one that is not a named
            // member.
            entity.ParameterType = (ParameterType)reader.GetInt32("parameter_type_id");
            entity.ParameterValue = reader.GetString("category_parameter_value");
        }

        /// <summary>
        /// Gets the category parameters.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns>
        /// Category Parameter collection.
        /// </returns>
        public CategoryParameterCollection GetCategoryParametersByCategoryId(int categoryId)
        {
            // A new Database is taken from the default configured connection on every call, so
            // each method is independent and no connection is held by the DAO.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "publicProduct_GetCategoryParameterByCategoryIdList");

            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            // An empty collection, never null, is returned when the category has no parameters.
            var categoryParameters = new CategoryParameterCollection();

            // The using block disposes the reader, and with it the underlying data reader, even if
            // populating an entity throws part way through.
            using (NullableDataReader reader =
                new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CategoryParameter categoryParameter = new CategoryParameter();

                    PopulateEntityFromReader(reader, categoryParameter);

                    categoryParameters.Add(categoryParameter);
                }
            }

            return categoryParameters;
        }

        /// <summary>
        /// Gets the category parameter.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <returns>
        /// The Category Parameter instance.
        /// </returns>
        public CategoryParameter GetCategoryParameter(int categoryId, ParameterType parameterType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "publicProduct_GetCategoryParameterByCategoryIdParameterTypeDetail");

            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "parameterTypeId", DbType.Int32, (int)parameterType);

            // Stays null when the procedure returns no row, so callers must check for null; only
            // the first row is read and any further rows are ignored.
            CategoryParameter categoryParameter = null;
            using (NullableDataReader reader =
                new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    categoryParameter = new CategoryParameter();
                    PopulateEntityFromReader(reader, categoryParameter);
                }
            }

            return categoryParameter;
        }

        /// <summary>
        /// Deletes the category parameters.
        /// </summary>
        public void DeleteCategoryParameters(int siteId)
        {
            // Removes every category parameter for the given site in one procedure call; the DAO
            // does not report how many rows were affected.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "adminProduct_DeleteCategoryParameterBySiteIdList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }


        /// <summary>
        /// Gets the category parameters.
        /// </summary>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <param name="parameterValue">The parameter value.</param>
        /// <param name="siteId">The site id.</param>
        public CategoryParameterCollection GetCategoryParameters(
            ParameterType parameterType, string parameterValue, int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "publicProduct_GetCategoryParameterByParameterTypeParameterValueSiteIdList");

            db.AddInParameter(command, "parameterTypeId", DbType.Int32, (int)parameterType);
            // The value is matched by the procedure, not here, so whether the match is exact or
            // partial is decided in the database.
            db.AddInParameter(command, "parameterValue", DbType.String, parameterValue);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            var categoryParameters = new CategoryParameterCollection();

            using (NullableDataReader reader =
                new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CategoryParameter categoryParameter = new CategoryParameter();

                    PopulateEntityFromReader(reader, categoryParameter);

                    categoryParameters.Add(categoryParameter);
                }
            }

            return categoryParameters;
        }

        /// <summary>
        /// Get Multiple Category Parameters
        /// </summary>
        public CategoryParameterCollection GetMultipleCategoriesParamters(string categoryIds, ParameterType parameterType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminCategory_GetMultipleCategoriesParamters");

            // The ids travel as one string for the procedure to split, so the separator format is
            // a contract with the procedure rather than with this method.
            db.AddInParameter(command, "categoryIds", DbType.String, categoryIds);
            // The enum is cast to int but declared as DbType.String, so the provider converts the
            // number to text before it reaches the procedure.
            db.AddInParameter(command, "parameterTypeId", DbType.String, (int)parameterType);

            var categoryParameters = new CategoryParameterCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CategoryParameter categoryParameter = new CategoryParameter();

                    PopulateEntityFromReader(reader, categoryParameter);

                    categoryParameters.Add(categoryParameter);
                }
            }

            return categoryParameters;
        }
    }
}
