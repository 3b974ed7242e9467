/*
 * Reads and writes article sections through Enterprise Library stored procedure commands. The four
 * procedure-name overrides and the two populate methods plug into BaseDao for single-row
 * operations. The public methods each build their own Database and command, bind parameters, and
 * then either run the command with no result or stream rows through a NullableDataReader. Every
 * read path reuses PopulateEntityFromReader, so a column added there must be returned by each
 * procedure whose rows are read through it. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Sealed, so the populate overrides here are the final mapping for ArticleSection rows.
    /// </summary>
    public sealed class ArticleSectionDao : BaseDao<ArticleSection>, IArticleSectionDao
    {
        /// <summary>
        /// Procedure names for the base class's single-row operations; the select name is a public
        /// procedure, while insert, update and delete use admin ones.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleSection"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetArticleSectionDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleSection"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleSection"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleSection entity)
        {
            // Base columns are read first, then the section's own columns; each column named here
            // must be in the result set of any procedure whose rows reach this method.
            base.PopulateEntityFromReader(reader, entity);
            entity.ArticleId = reader.GetInt32("article_id");
            entity.SectionTitle = reader.GetString("section_title");
            entity.PageNumber = reader.GetInt32("page_number");
            entity.SortOrder = reader.GetInt32("sort_order");
            entity.IsPopup = reader.GetBoolean("is_popup");
            entity.PreviewImageCode = reader.GetString("preview_image_code");
            entity.PreviewImageTitle = reader.GetString("preview_image_title");
            entity.CssClass = reader.GetString("css_class");
            entity.IsTemplateSection = reader.GetBoolean("is_template_section");
            // This is the only nullable column read here, so a section without a template keeps
            // TemplateSectionId null rather than zero.
            entity.TemplateSectionId = reader.GetNullableInt32("template_section_id");
            entity.ToggleSection = reader.GetBoolean("toggle_section");
            entity.ToggleText = reader.GetString("toggle_text");
            entity.SectionName = reader.GetString("section_name");
            entity.HideWhenEmpty = reader.GetBoolean("hide_when_empty");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ArticleSection entity)
        {
            // Parameter names are camelCase forms of the columns read above, although the order
            // differs: templateSectionId is bound before isTemplateSection.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "articleId", DbType.Int32, entity.ArticleId);
            db.AddInParameter(command, "sectionTitle", DbType.String, entity.SectionTitle);
            db.AddInParameter(command, "pageNumber", DbType.Int32, entity.PageNumber);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
            db.AddInParameter(command, "isPopup", DbType.Boolean, entity.IsPopup);
            db.AddInParameter(command, "previewImageCode", DbType.String, entity.PreviewImageCode);
            db.AddInParameter(command, "previewImageTitle", DbType.String, entity.PreviewImageTitle);
            db.AddInParameter(command, "cssClass", DbType.String, entity.CssClass);
            db.AddInParameter(command, "templateSectionId", DbType.Int32, entity.TemplateSectionId);
            db.AddInParameter(command, "isTemplateSection", DbType.Boolean, entity.IsTemplateSection);
            db.AddInParameter(command, "toggleSection", DbType.Boolean, entity.ToggleSection);
            db.AddInParameter(command, "toggleText", DbType.String, entity.ToggleText);
            db.AddInParameter(command, "sectionName", DbType.String, entity.SectionName);
            db.AddInParameter(command, "hideWhenEmpty", DbType.Boolean, entity.HideWhenEmpty);
        }

        /// <summary>
        /// Returns one article's sections in the order the procedure yields them; an article with
        /// no sections gives an empty collection, not null.
        /// </summary>
        public ArticleSectionCollection GetArticleSections(int articleId)
        {
            // The parameterless CreateDatabase returns the default configured database, so every
            // method here targets the same connection settings.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("publicArticle_GetArticleSectionByArticleIdList");
            database.AddInParameter(dbCommand, "articleId", DbType.Int32, articleId);

            ArticleSectionCollection result = new ArticleSectionCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            { 
                while (reader.Read())
                {
                    ArticleSection entity = new ArticleSection();
                    PopulateEntityFromReader(reader, entity);
                    result.Add(entity);
                }
            }

            return result;
        }

        /// <summary>
        /// Asks the procedure to remove sections by article id, without loading them first.
        /// </summary>
        public void DeleteByArticleId(int articleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_DeleteArticleSectionByArticleId");

            database.AddInParameter(dbCommand, "articleId", DbType.Int32, articleId);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Despite the plural name, this takes a single site id and passes it to the site-level
        /// delete procedure.
        /// </summary>
        public void DeleteArticleSections(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_DeleteArticleSectionBySiteIdList");

            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// This overload takes the article ids as one string and hands it to the procedure
        /// unchanged, so the procedure decides how that string is split.
        /// </summary>
        public Dictionary<int, ArticleSectionCollection> GetArticleSections(string articleIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_GetArticleSectionsByArticleIds");

            database.AddInParameter(dbCommand, "articleIds", DbType.String, articleIds);

            Dictionary<int, ArticleSectionCollection> result = new Dictionary<int, ArticleSectionCollection>();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ArticleSection entity = new ArticleSection();
                    PopulateEntityFromReader(reader, entity);

                    // Groups rows by ArticleId: the first row for an article creates its
                    // collection and later rows are appended. For example, rows for articles 7, 7,
                    // 9 give key 7 with two sections and key 9 with one. Articles with no rows get
                    // no key, so callers must check for a key before indexing.
                    if (result.ContainsKey(entity.ArticleId))
                    {
                        result[entity.ArticleId].Add(entity);
                    }
                    else
                    {
                        result[entity.ArticleId] = new ArticleSectionCollection();
                        result[entity.ArticleId].Add(entity);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one text per section id, which may come from several rows.
        /// </summary>
        public Dictionary<int, string> GetArticleTextByArticleSections(string articleSectionIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_GetArticleSectionTextByArticleSectionIds");

            database.AddInParameter(dbCommand, "articleSectionIds", DbType.String, articleSectionIds);

            Dictionary<int, string> result = new Dictionary<int, string>();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    int articleSectionId = reader.GetInt32("article_section_id");
                    string articleSectionText = reader.GetString("article_resource_attribute_value");

                    // Rows for the same section are joined in reader order with no separator: rows
                    // (5, "ab") and (5, "cd") give result[5] = "abcd".
                    if (result.ContainsKey(articleSectionId))
                    {
                        result[articleSectionId] = result[articleSectionId] + articleSectionText;
                    }
                    else
                    {
                        result[articleSectionId] = articleSectionText;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts a section using its existing Id and Created values; the entity parameters are
        /// bound first, then these two extra ones.
        /// </summary>
        public void SaveArticleSectionWithIdentity(ArticleSection articleSection)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand command = database.GetStoredProcCommand("adminArticle_AddArticleSectionWithIdentity");

            PopulateParametersFromEntity(database, command, articleSection);

            // Unlike the other parameters, this one uses a snake_case name.
            database.AddInParameter(command, "article_section_id", DbType.Int32, articleSection.Id);

            database.AddInParameter(command, "created", DbType.DateTime, articleSection.Created);

            database.ExecuteNonQuery(command);
        }
    }
}
