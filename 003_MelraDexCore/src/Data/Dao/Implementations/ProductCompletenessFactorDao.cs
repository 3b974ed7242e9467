using System;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;


namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// This class provides CRUD data access operations abstraction for the
    /// ProductCompletenessFactor entity.
    /// </summary>
    public class ProductCompletenessFactorDao: BaseDao<ProductCompletenessFactor>, 
        IProductCompletenessFactorDao
    {
        #region Protected Properties

        /// <summary>
        /// This property returns the stored procedure name to be used to
        /// insert a record for the entity.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminProduct_AddProductCompletenessFactor";
            }
        }
        
        /// <summary>
        /// This property returns the stored procedure name to be used to
        /// get the details for the entity.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get
            {
                return "adminProduct_GetProductCompletenessFactorDetail";
            }
        }

        /// <summary>
        /// This property returns the stored procedure name to be used to
        /// update a record for the entity.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminProduct_UpdateProductCompletenessFactor";
            }
        }

        /// <summary>
        /// This property returns the stored procedure name to be used to
        /// delete a record for the entity.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminProduct_DeleteProductCompletenessFactor";
            }
        }

        #endregion Protected Properties

        #region Protected Methods

        /// <summary>
        /// This method populates the entity properties based on
        /// the current record in the NullableDataReader instance.
        /// </summary>
        /// <param name="reader">The NullableDataReader instance which has the latest record</param>
        /// <param name="entity">The entity object whose values need to be set.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductCompletenessFactor entity)
        {
            // The base call fills the shared columns first; every procedure whose rows pass
            // through here must return all seven columns read below.
            base.PopulateEntityFromReader(reader, entity);

            // Both content type columns are cast straight to ContentType with no range check, so
            // an unknown id still becomes a value of that enum type.
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.FactorContentType = (ContentType)reader.GetInt32("factor_content_type_id");
            entity.FactorContentId = reader.GetInt32("factor_content_id");
            entity.FactorContentName = reader.GetString("factor_content_name");
            // Completeness and incompleteness are kept as separate stored integers and neither is
            // derived from the other here.
            entity.CompletenessScore = reader.GetInt32("completeness_score");
            entity.IncompletenessScore = reader.GetInt32("incompleteness_score");
        }

        /// <summary>
        /// This method populates the parameters for the DbCommand based on
        /// the values in the entity instance
        /// </summary>
        /// <param name="db">The Database instance for which the command instance is created.</param>
        /// <param name="command">The DbCommand instance whose parameters need to be populated.</param>
        /// <param name="entity">The entity object whose values need to be used then populating the command parameters</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductCompletenessFactor entity)
        {
            // The same parameter list serves both insert and update, so both procedures must
            // accept every parameter name added below.
            base.PopulateParametersFromEntity(db, command, entity);

            // Here the enum is passed as a boxed enum, not cast to int as in the lookup methods,
            // so the provider has to convert it to the Int32 the parameter declares.
            db.AddInParameter(command, "@contentTypeId", DbType.Int32, entity.ContentType);
            db.AddInParameter(command, "@contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "@factorContentTypeId", DbType.Int32, entity.FactorContentType);
            db.AddInParameter(command, "@factorContentId", DbType.Int32, entity.FactorContentId);
            db.AddInParameter(command, "@factorContentName", DbType.String, entity.FactorContentName);
            db.AddInParameter(command, "@completenessScore", DbType.Int32, entity.CompletenessScore);
            db.AddInParameter(command, "@incompletenessScore", DbType.Int32, entity.IncompletenessScore);
        }

        #endregion Protected Methods

        #region IProductCompletenessFactorDao Members

        /// <summary>
        /// This method returns a list of product completeness factor for a specific content.
        /// it returns an empty list if no records exist.
        /// </summary>
        /// <param name="contentType">The content type of the corresponding content.</param>
        /// <param name="contentId">The content id of the corresponding content.</param>
        /// <returns>The list of product completeness factor</returns>
        public ProductCompletenessFactorCollection GetProductCompletenessFactors(ContentType contentType, int contentId)
        {
            // The collection is created before the query so that a content with no factors returns
            // an empty list rather than null.
            ProductCompletenessFactorCollection entityColl = new ProductCompletenessFactorCollection();
            Database database = DatabaseFactory.CreateDatabase();
            // Rows are chosen by the content type and id pair alone, so factors of every factor
            // content type come back together.
            DbCommand dbCommand = database.GetStoredProcCommand("adminProduct_GetProductCompletenessFactorByContentTypeContentIdList");

            database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ProductCompletenessFactor entity = new ProductCompletenessFactor();
                    this.PopulateEntityFromReader(reader, entity);

                    entityColl.Add(entity);
                }
            }

            return entityColl;
        }

        /// <summary>
        /// This method returns a list of product completeness factors for a specific content
        /// and factor content type. It returns an empty list if no records exist.
        /// </summary>
        /// <param name="contentType">The content type of the corresponding content.</param>
        /// <param name="contentId">The content id of the corresponding content.</param>
        /// <param name="factorContentType">The factor content type of the content used as factor.</param>
        /// <returns>The list of product completeness factor</returns>
        public ProductCompletenessFactorCollection GetProductCompletenessFactors(ContentType contentType, int contentId,
            ContentType factorContentType)
        {
            ProductCompletenessFactorCollection entityColl = new ProductCompletenessFactorCollection();
            Database database = DatabaseFactory.CreateDatabase();
            // Adding the factor content type narrows the result to factors of one kind for the
            // same content.
            DbCommand dbCommand = database.GetStoredProcCommand("adminProduct_GetProductCompletenessFactorByContentTypeContentIdFactorContentTypeList");

            database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);
            database.AddInParameter(dbCommand, "factorContentTypeId", DbType.Int32, (int)factorContentType);

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ProductCompletenessFactor entity = new ProductCompletenessFactor();
                    this.PopulateEntityFromReader(reader, entity);

                    entityColl.Add(entity);
                }
            }

            return entityColl;
        }

        /// <summary>
        /// This method returns a product completeness factor for a specific content, factor content type
        /// and factor content id. It returns null if no records exist.
        /// </summary>
        /// <param name="contentType">The content type of the corresponding content.</param>
        /// <param name="contentId">The content id of the corresponding content.</param>
        /// <param name="factorContentType">The factor content type of the content used as factor.</param>
        /// <param name="factorContentId">The factor content id of the content used as factor.</param>
        /// <returns>The product completeness factor</returns>
        public ProductCompletenessFactor GetProductCompletenessFactor(ContentType contentType, int contentId,
            ContentType factorContentType, int factorContentId)
        {
            // The entity stays null unless a row is read, so callers have to handle a missing
            // factor.
            ProductCompletenessFactor entity = null;
            Database database = DatabaseFactory.CreateDatabase();
            // Despite the "List" suffix, the whole key of content and factor is given, and only
            // the first returned row is used.
            DbCommand dbCommand = database.GetStoredProcCommand(
                "adminProduct_GetProductCompletenessFactorByContentTypeContentIdFactorContentTypeFactorContentIdList");

            database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);
            database.AddInParameter(dbCommand, "factorContentTypeId", DbType.Int32, (int)factorContentType);
            database.AddInParameter(dbCommand, "factorContentId", DbType.Int32, factorContentId);

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                // With several matching rows, only the first is kept and the rest are discarded.
                if (reader.Read())
                {
                    entity = new ProductCompletenessFactor();
                    this.PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }
        #endregion
    }
}
