using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Data access object for Article Parameter operations.
    /// </summary>
    public sealed class ArticleParameterDao : BaseDao<ArticleParameter>, IArticleParameterDao
    {
        /// <summary>
        /// Gets the delete stored procedure name.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleParameter"; }
        }

        /// <summary>
        /// Gets the insert stored procedure name.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleParameter"; }
        }

        /// <summary>
        /// Gets the update stored procedure name.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleParameter"; }
        }

        /// <summary>
        /// Gets the select stored procedure name.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetArticleParameterDetail"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleParameter entity)
        {
            // The base class fills the shared columns first; the fields below only add the columns
            // specific to article parameters.
            base.PopulateEntityFromReader(reader, entity);

            // Column names must match what the select procedures return; a renamed column fails at
            // read time, not at compile time.
            entity.ArticleId = reader.GetInt32("article_id");
            // The stored integer is cast straight to the enum, so an id with no matching member
            // still yields a ParameterType value rather than an error.
            entity.ParameterType = (ParameterType)reader.GetInt32("parameter_type_id");
            entity.ArticleParameterValue = reader.GetString("article_parameter_value");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The database.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ArticleParameter entity)
        {
            // Base parameters are added first so every insert, update and delete command carries
            // them alongside the ones below.
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "articleId", DbType.Int32, entity.ArticleId);
            // The enum is sent as its integer value, matching how it is read back from
            // parameter_type_id.
            db.AddInParameter(command, "parameterTypeId", DbType.Int32, (int)entity.ParameterType);
            db.AddInParameter(command, "articleParameterValue", DbType.String,
                              entity.ArticleParameterValue);
        }

        /// <summary>
        /// Gets the article parameters.
        /// </summary>
        /// <returns></returns>
        public ArticleParameterCollection GetArticleParameters()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicArticle_GetArticleParameterList");

            ArticleParameterCollection collection = new ArticleParameterCollection();
            // The reader is disposed when the loop ends, so entities must be fully populated
            // inside it; an empty result gives an empty collection, never null.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleParameter parameter = new ArticleParameter();
                    PopulateEntityFromReader(reader, parameter);
                    collection.Add(parameter);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes the article parameter.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteArticleParameter(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Removes every article parameter belonging to the given site in one call, rather than
            // one record at a time.
            DbCommand command = db.GetStoredProcCommand("adminArticle_DeleteArticleParameterBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }
    }
}
