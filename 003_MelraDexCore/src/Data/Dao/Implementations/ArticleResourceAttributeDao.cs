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
    /// Data access object for Article Resource Attribute operations.
    /// </summary>
    public sealed class ArticleResourceAttributeDao : BaseDao<ArticleResourceAttribute>,
                                                      IArticleResourceAttributeDao
    {
        /// <summary>
        /// Gets the select stored procedure name.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "adminArticle_GetArticleResourceAttributeDetail"; }
        }

        /// <summary>
        /// Gets the insert stored procedure name.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleResourceAttribute"; }
        }

        /// <summary>
        /// Gets the update stored procedure name.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleResourceAttribute"; }
        }

        /// <summary>
        /// Gets the delete stored procedure name.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleResourceAttribute"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleResourceAttribute entity)
        {
            // Shared columns come from the base class before the attribute-specific ones below.
            base.PopulateEntityFromReader(reader, entity);

            // Each attribute belongs to exactly one resource through article_resource_id; this
            // column is not nullable here.
            entity.ArticleResourceId = reader.GetInt32("article_resource_id");
            entity.ArticleResourceAttributeName = reader.GetString("article_resource_attribute_name");
            entity.ArticleResourceAttributeValue = reader.GetString("article_resource_attribute_value");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The database.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command,
                                                             ArticleResourceAttribute entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            // The resource id ties the attribute to its owner on insert and update.
            db.AddInParameter(command, "articleResourceId", DbType.Int32, entity.ArticleResourceId);
            db.AddInParameter(command, "articleResourceAttributeName", DbType.String,
                              entity.ArticleResourceAttributeName);
            db.AddInParameter(command, "articleResourceAttributeValue", DbType.String,
                              entity.ArticleResourceAttributeValue);
        }

        /// <summary>
        /// Gets the resource attribute.
        /// </summary>
        /// <param name="resourceId">The resource id.</param>
        /// <returns></returns>
        public ArticleResourceAttributeCollection GetResourceAttribute(int resourceId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_GetResourceAttributeByResourceId");
            db.AddInParameter(command, "resourceId", DbType.Int32, resourceId);

            ArticleResourceAttributeCollection collection = new ArticleResourceAttributeCollection();

            // No matching rows give an empty collection, never null.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleResourceAttribute instance = new ArticleResourceAttribute();
                    PopulateEntityFromReader(reader, instance);

                    collection.Add(instance);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes the by resource id.
        /// </summary>
        /// <param name="resourceId">The resource id.</param>
        public void DeleteByResourceId(int resourceId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Removes every attribute of one resource; call it before deleting the resource itself
            // if the database enforces the link.
            DbCommand command = db.GetStoredProcCommand("adminArticle_DeleteResourceAttributeByResourceId");
            db.AddInParameter(command, "resourceId", DbType.Int32, resourceId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the by article id.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        public void DeleteByArticleId(int articleId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Removes attributes for all resources of an article in one step.
            DbCommand command = db.GetStoredProcCommand("adminArticle_DeleteResourceAttributeByArticleId");
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the resource attribute.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteResourceAttribute(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Removes all resource attributes within the given site.
            DbCommand command = db.GetStoredProcCommand("adminArticle_DeleteArticleResourceAttributeBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }
    }
}
