namespace MelraDex.Core.Data.Dao.Implementations
{
    #region using directives
    using Caching;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Text;
    using Collections;
    using Entities;
    using Interception;
    using Interfaces;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    #endregion
    /// <summary>
    /// ArticleTypeParameter dao implementation.
    /// </summary>
    
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class ArticleTypeParameterDao :BaseDao<ArticleTypeParameter>, IArticleTypeParameterDao
    {
        /// <summary>
        /// Override for the DeleteStoredProcedureName property.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleTypeParameter"; }
        }

        /// <summary>
        /// Override for the InsertStoredProcedureName property.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleTypeParameter"; }
        }

        /// <summary>
        /// Override for the UpdateStoredProcedureName property.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleTypeParameter"; }
        }

        /// <summary>
        /// Override for the SelectStoredProcedureName property.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetArticleTypeParameterDetail"; }
        }

    /// <summary>
        /// PopulateEntityFromReader is used to retrieve the record from the database and populate entity and return an
        /// <see cref="ArticleTypeParameter"/> object.
    /// </summary>
    /// <param name="reader">Reader that includes values.</param>
        /// <param name="entity">articleTypeParameter entity should be populated with database values.</param>
    protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleTypeParameter entity)
    {
        base.PopulateEntityFromReader(reader, entity);
        entity.ArticleTypeId = reader.GetInt32("article_type_id");
        // The stored integer is cast straight to the enum, so an id with no matching ParameterType
        // member still produces an enum value with no name.
        entity.ParameterType = (ParameterType)reader.GetInt32("parameter_type_id");
        entity.Value = reader.GetString("article_type_parameter_value");
    }

    /// <summary>
        /// Method to populate the database parameters with value.
    /// </summary>
    /// <param name="command">command to refer.</param>
    /// <param name="entity">articleparameter entity to populate.</param>
        protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command,
            ArticleTypeParameter entity)
    {
        base.PopulateParametersFromEntity(db, command, entity);
        db.AddInParameter(command, "articleTypeId", DbType.Int32, entity.ArticleTypeId);
        // The enum is stored as its underlying integer, the same form the reader casts back from.
        db.AddInParameter(command, "parameterTypeId", DbType.Int32, (int)entity.ParameterType);
        db.AddInParameter(command, "articleTypeParameterValue", DbType.String, entity.Value);
    }

    /// <summary>
        /// Gets the articletype parameters for the given article type.
    /// </summary>
    /// <param name="articleTypeId"> Identifier of the articletype entity. </param>
        /// <returns>articletypeparameters object for the given identifiers.</returns>
    public ArticleTypeParameterCollection GetArticleTypeParametersByArticleType(int articleTypeId)
    {
        Database database = DatabaseFactory.CreateDatabase();
        System.Data.Common.DbCommand command = database.GetStoredProcCommand(
            "publicArticle_GetArticleTypeParameterByArticleTypeList");
        // The name products is misleading; this collection holds article type parameters.
        ArticleTypeParameterCollection products = new ArticleTypeParameterCollection();

        // setting in parameters
        database.AddInParameter(command, "articleTypeId", DbType.Int32, articleTypeId);

        using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
        {
            while (reader.Read())
            {
                ArticleTypeParameter entity = new ArticleTypeParameter();
                PopulateEntityFromReader(reader, entity);
                products.Add(entity);
            }
        }
        
        return products;
    }

    /// <summary>
    /// Gets the articletype parameter for the given parameter type and article type id
    /// </summary>
    /// <param name="articleTypeId">Identifier of the article type entity.</param>
    /// <param name="parameterType">parameter type of the parameter for which information need to be fetched </param>
    /// <returns>Article type parameter object for the given identifiers.</returns>
    public ArticleTypeParameter GetArticleTypeParameterByParameterTypeArticleTypeId(int articleTypeId, ParameterType parameterType)
    {
        Database database = DatabaseFactory.CreateDatabase();
        System.Data.Common.DbCommand command = database.GetStoredProcCommand(
            "publicArticle_GetArticleTypeParameterByParameterTypeIdArticleTypeId");

        // setting in parameters
        database.AddInParameter(command, "parameterTypeId", DbType.Int32, Convert.ToInt32(parameterType, CultureInfo.InvariantCulture));
        database.AddInParameter(command, "articleTypeId", DbType.Int32, articleTypeId);

        // Returns null when no parameter of that type exists for the article type.
        ArticleTypeParameter entity = null;
        using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
        {
            // Only the first row is read; any further rows are ignored, unlike GetArticleType,
            // which keeps the last row.
            if (reader.Read())
            {
                entity = new ArticleTypeParameter();
                PopulateEntityFromReader(reader, entity);
            }
        }
        return entity;
    }

    /// <summary>
    /// Deletes all article type parameters in the given site. This should only be used in import process.
    /// </summary>
    /// <param name="siteId">Site id of the site to delete the article type parameters for.</param>
    public void DeleteArticleTypeParameters(int siteId)
    {
        Database database = DatabaseFactory.CreateDatabase();
        System.Data.Common.DbCommand command = database.GetStoredProcCommand(
            "adminArticle_DeleteArticleTypeParameterBySiteIdList");
        
        database.AddInParameter(command, "siteId", DbType.Int32, siteId);
        // Removes all article type parameters of the site in one call; intended only for the
        // import path.
        database.ExecuteNonQuery(command);
    }
    }
   
    }
