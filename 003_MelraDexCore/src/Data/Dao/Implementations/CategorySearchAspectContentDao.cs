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
    /// This class represents a data access object for retrieving and manipulating CategorySearchAspectContent data.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class CategorySearchAspectContentDao : BaseDao<CategorySearchAspectContent>,
        ICategorySearchAspectContentDao
    {
        /// <summary>
        /// Gets the name of the CategorySearchAspectContent insert stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchAspectContent insert stored procedure.
        /// </value>
        protected override string InsertStoredProcedureName
        {
            // Content rows hang off a search aspect through categorySearchAspectId, so an aspect
            // must exist before content is inserted for it.
            get { return "adminSearchCategory_AddCategorySearchAspectContent"; }
        }

        /// <summary>
        /// Gets the name of the CategorySearchAspectContent select stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchAspectContent select stored procedure.
        /// </value>
        protected override string SelectStoredProcedureName
        {
            get { return "publicSearchCategory_GetCategorySearchAspectContent"; }
        }

        /// <summary>
        /// Gets the name of the CategorySearchAspectContent update stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchAspectContent update stored procedure.
        /// </value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminSearchCategory_UpdateCategorySearchAspectContent"; }
        }

        /// <summary>
        /// Gets the name of the CategorySearchAspectContent delete stored procedure.
        /// </summary>
        /// <value>
        /// The name of the CategorySearchAspectContent delete stored procedure.
        /// </value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminSearchCategory_DeleteCategorySearchAspectContent"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(
            NullableDataReader reader, CategorySearchAspectContent entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.CategorySearchAspectId = reader.GetInt32("category_search_aspect_id");
            // The content type id is cast to ContentType without a check, so an unknown id still
            // produces an enum value that is not a named member.
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.ContentName = reader.GetString("content_name");
            // omit_norms is read as a non-nullable boolean, so the column is expected to hold a
            // value on every row.
            entity.OmitNorms = reader.GetBoolean("omit_norms");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(
            Database db, DbCommand command, CategorySearchAspectContent entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "categorySearchAspectId", DbType.Int32,
                entity.CategorySearchAspectId);
            // The enum is cast to int so that it matches the Int32 column read back in
            // PopulateEntityFromReader.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "contentName", DbType.String, entity.ContentName);
            db.AddInParameter(command, "omitNorms", DbType.Boolean, entity.OmitNorms);
        }


        /// <summary>
        /// Gets the search aspect contents by search aspect id.
        /// </summary>
        /// <param name="searchAspectId">The search aspect id.</param>
        /// <returns>
        /// A collection of Category Search Aspect Content.
        /// </returns>
        public CategorySearchAspectContentCollection GetSearchAspectContentsBySearchAspectId(
            int searchAspectId)
        {
            Database db = DatabaseFactory.CreateDatabase();

            // Like the aspect query, this returns rows plus a totalCount output parameter that is
            // only available after the reader is closed.
            DbCommand command = db.GetStoredProcCommand(
                "publicSearchCategory_GetSearchAspectContentsBySearchAspectIdList");

            // add input parameters
            db.AddInParameter(command, "categorySearchAspectId", DbType.Int32, searchAspectId);

            // add output parameters
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            CategorySearchAspectContentCollection searchAspectContents =
                new CategorySearchAspectContentCollection();

            // The using block must end before GetParameterValue is called, since the output value
            // is filled in only once the result set is closed.
            using (NullableDataReader reader =
                new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CategorySearchAspectContent searchAspectContent = new CategorySearchAspectContent();

                    PopulateEntityFromReader(reader, searchAspectContent);

                    searchAspectContents.Add(searchAspectContent);
                }
            }

            // The direct int cast throws if the procedure returns DBNull for totalCount.
            searchAspectContents.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return searchAspectContents;
        }

        /// <summary>
        /// Deletes the search aspect contents by search aspect id.
        /// </summary>
        /// <param name="searchAspectId">The search aspect id.</param>
        public void DeleteSearchAspectContentsBySearchAspectId(int searchAspectId)
        {
            // Clears the contents of one aspect only; the aspect row itself is left in place.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "adminSearchCategory_DeleteSearchAspectContentsBySearchAspectId");

            db.AddInParameter(command, "categorySearchAspectId", DbType.Int32, searchAspectId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the search aspect contents by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteSearchAspectContentsBySiteId(int siteId)
        {
            // Removes the contents for a whole site in one call, separately from the aspect rows
            // removed by the aspect DAO.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(
                "adminSearchCategory_DeleteSearchAspectContentsBySiteId");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }
    }
}
