/*
 * Maps article resource rows to ArticleResource entities and back, giving BaseDao four stored
 * procedure names and two mapping overrides, and adds its own list, single-row and delete queries.
 * Every query method builds a Database from DatabaseFactory, gets a stored procedure command and
 * adds named input parameters. Deletes run it with ExecuteNonQuery; reads wrap ExecuteReader in a
 * NullableDataReader and pass each row through PopulateEntityFromReader. The class keeps no
 * fields, so calls share no state and need no particular order. ResourceType values cross the
 * database boundary as integers: cast from the column on read, converted with Convert.ToInt32 on
 * write.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Data access object for Article Resource operations.
    /// </summary>
    public sealed class ArticleResourceDao : BaseDao<ArticleResource>, IArticleResourceDao
    {
        /// <summary>
        /// Gets the select stored procedure name.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "adminArticle_GetArticleResourceDetail"; }
        }

        /// <summary>
        /// Gets the insert stored procedure name.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleResource"; }
        }

        /// <summary>
        /// Gets the update stored procedure name.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleResource"; }
        }

        /// <summary>
        /// Gets the delete stored procedure name.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleResource"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleResource entity)
        {
            // The base mapping runs first; the lines below only add the columns that belong to a
            // resource, so any column shared with other entities is read in one place.
            base.PopulateEntityFromReader(reader, entity);

            entity.ArticleResourceCode = reader.GetString("article_resource_code");
            // The integer column is cast straight to ResourceType; an id with no matching enum
            // member still casts without error and yields an unnamed enum value.
            entity.ArticleResourceType = (ResourceType)reader.GetInt32("article_resource_type_id");
            entity.ArticleSectionId = reader.GetInt32("article_section_id");
            // Parent and template ids are read as nullable, so a NULL column becomes null rather
            // than zero, while section id and sort order are read as plain ints.
            entity.ParentArticleResourceId = reader.GetNullableInt32("parent_article_resource_id");
            entity.TemplateArticleResourceId = reader.GetNullableInt32("template_article_resource_id");
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The database.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command,
                                                             ArticleResource entity)
        {
            // Same order as the read side: base parameters first, then the resource-specific ones,
            // whose names must match the stored procedure parameters.
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "articleResourceCode", DbType.String, entity.ArticleResourceCode);
            // Convert.ToInt32 returns the enum's underlying integer, and the invariant culture
            // keeps the conversion independent of the thread culture; a member with value 3 is
            // sent as 3.
            db.AddInParameter(command, "articleResourceTypeId", DbType.Int32,
                              Convert.ToInt32(entity.ArticleResourceType,
                                              CultureInfo.InvariantCulture));
            db.AddInParameter(command, "articleSectionId", DbType.Int32, entity.ArticleSectionId);
            // Parent and template ids stay nullable here, mirroring the nullable read in
            // PopulateEntityFromReader.
            db.AddInParameter(command, "parentArticleResourceId", DbType.Int32, entity.ParentArticleResourceId);
            db.AddInParameter(command, "templateArticleResourceId", DbType.Int32, entity.TemplateArticleResourceId);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
        }

        /// <summary>
        /// Gets the article resource.
        /// </summary>
        /// <param name="sectionId">The section id.</param>
        /// <returns></returns>
        public ArticleResourceCollection GetArticleResource(int sectionId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_GetResourceBySectionId");
            db.AddInParameter(command, "sectionId", DbType.Int32, sectionId);

            // When the procedure returns no rows, the loop never runs and the caller gets this
            // empty collection, not null.
            ArticleResourceCollection arCollection = new ArticleResourceCollection();

            // The using block disposes the NullableDataReader when the loop ends or an exception
            // escapes, before the collection is returned.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleResource ar = new ArticleResource();
                    // Reuses the same row mapping as the base detail lookup, so every list method
                    // yields entities filled the same way.
                    PopulateEntityFromReader(reader, ar);

                    arCollection.Add(ar);
                }
            }

            return arCollection;
        }

        /// <summary>
        /// Gets the article resource by parent resource id.
        /// </summary>
        /// <param name="parentResourceId">The parent resource id.</param>
        /// <returns></returns>
        public ArticleResourceCollection GetArticleResourceByParentResourceId(int parentResourceId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_GetArticleResourceByParentResourceId");
            db.AddInParameter(command, "parentResourceId", DbType.Int32, parentResourceId);

            ArticleResourceCollection arCollection = new ArticleResourceCollection();

            // Same read pattern as GetArticleResource, keyed by the parent resource instead of the
            // section.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleResource ar = new ArticleResource();
                    PopulateEntityFromReader(reader, ar);

                    arCollection.Add(ar);
                }
            }

            return arCollection;
        }

        /// <summary>
        /// Gets the article resource by section id and template parent resource id.
        /// </summary>
        /// <param name="templateParentResourceId">The template parent resource id.</param>
        /// <param name="secctionId">The secction id.</param>
        /// <returns></returns>
        public ArticleResource GetArticleResourceBySectionIdAndTemplateParentResourceId(int secctionId,
                                                                                        int templateParentResourceId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command =
                db.GetStoredProcCommand("adminArticle_GetArticleResourceBySectionIdAndTemplateParentResourceId");
            // Both ids are required ints; the lookup matches on the section and the template
            // parent together.
            db.AddInParameter(command, "sectionId", DbType.Int32, secctionId);
            db.AddInParameter(command, "templateParentResourceId", DbType.Int32, templateParentResourceId);

            // Stays null when no row comes back, so callers must check for null rather than catch
            // an exception.
            ArticleResource ar = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // The loop reads to the end; if the procedure returns several rows, each replaces
                // the previous one and the last row is returned.
                while (reader.Read())
                {
                    ar = new ArticleResource();
                    PopulateEntityFromReader(reader, ar);
                }
            }

            return ar;
        }

        /// <summary>
        /// Deletes the by article id.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        public void DeleteByArticleId(int articleId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_DeleteArticleResourceByArticleId");
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);
            // The affected row count is ignored, so deleting for an article that has no resources
            // returns normally.
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the article resource.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteArticleResource(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_DeleteArticleResourceBySiteIdList");
            // A single site id is passed as one Int32 parameter.
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the article resources.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="resourceType">Type of the resource.</param>
        /// <returns></returns>
        public ArticleResourceCollection GetArticleResources(int articleId, ResourceType resourceType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicArticle_GetArticleResources");
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);
            // Uses the same enum-to-integer conversion as PopulateParametersFromEntity, so the
            // filter value matches what was stored.
            db.AddInParameter(command, "resourceTypeId", DbType.Int32,
                              Convert.ToInt32(resourceType, CultureInfo.InvariantCulture));

            ArticleResourceCollection arCollection = new ArticleResourceCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleResource instance = new ArticleResource();
                    PopulateEntityFromReader(reader, instance);

                    // Rows are added in the order the procedure returns them; no sorting happens
                    // here, whatever sort_order holds.
                    arCollection.Add(instance);
                }
            }

            return arCollection;
        }
    }
}
