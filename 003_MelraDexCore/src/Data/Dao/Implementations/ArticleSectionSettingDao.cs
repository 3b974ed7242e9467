/*
 * Stores key and value settings tied to a template article section. The base-class procedures
 * handle single settings, GetArticleSectionSettings loads the settings for one template section in
 * one query, and DeleteArticleSectionSettings clears settings by site. Each call builds its own
 * Database and command and keeps no state.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ArticleSectionSettingDao : BaseDao<ArticleSectionSetting>, IArticleSectionSettingDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleSectionSetting"; }
        }

        protected override string SelectStoredProcedureName
        {
            // Single-row select uses an admin GetById procedure, unlike the section DAO, which
            // uses a public detail procedure.
            get { return "adminArticle_GetArticleSectionSettingById"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleSectionSetting"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleSectionSetting"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleSectionSetting entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.TemplateArticleSectionId = reader.GetInt32("template_article_section_id");
            entity.ArticleSectionSettingName = reader.GetString("article_section_setting");
            entity.ArticleSectionSettingValue = reader.GetString("article_section_setting_value");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ArticleSectionSetting entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // These names carry an @ prefix, while GetArticleSectionSettings passes
            // templateSectionId without one; the entity's TemplateArticleSectionId is sent under
            // the name templateSectionId.
            db.AddInParameter(command, "@templateSectionId", DbType.Int32, entity.TemplateArticleSectionId);
            db.AddInParameter(command, "@articleSectionSetting", DbType.String, entity.ArticleSectionSettingName);
            db.AddInParameter(command, "@articleSectionSettingValue", DbType.String, entity.ArticleSectionSettingValue);
        }

        /// <summary>
        /// Returns the settings the procedure yields for one template section, in row order; if
        /// there are none, the result is an empty collection rather than null.
        /// </summary>
        public ArticleSectionSettingCollection GetArticleSectionSettings(int templateSectionId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_GetArticleSectionSettings");
            database.AddInParameter(dbCommand, "templateSectionId", DbType.Int32, templateSectionId);

            ArticleSectionSettingCollection result = new ArticleSectionSettingCollection();

            // The using block disposes the reader wrapper even if mapping a row throws.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ArticleSectionSetting entity = new ArticleSectionSetting();
                    // Reuses the single-row mapping, so this procedure must return the same
                    // columns as the GetById select.
                    PopulateEntityFromReader(reader, entity);
                    result.Add(entity);
                }
            }

            return result;
        }

        /// <summary>
        /// Takes one site id and clears settings through the site-level procedure without loading
        /// them.
        /// </summary>
        public void DeleteArticleSectionSettings(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_DeleteArticleSectionSettingsBySiteIdList");

            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(dbCommand);
        }
    }
}
