/*
 * Mirrors the section setting DAO for whole articles, handling key and value settings keyed by a
 * template article id. Single rows go through the base-class procedures, there is a bulk load per
 * template article, and settings can be deleted by site. Calls share no state; each one opens its
 * own default Database and builds its own command.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ArticleSettingDao : BaseDao<ArticleSetting>, IArticleSettingDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleSetting"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminArticle_GetArticleSettingById"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleSetting"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleSetting"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleSetting entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.TemplateArticleId = reader.GetInt32("template_article_id");
            entity.ArticleSettingName = reader.GetString("article_setting");
            entity.ArticleSettingValue = reader.GetString("article_setting_value");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ArticleSetting entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // Written with @-prefixed names, the same as the section-setting DAO, while
            // GetArticleSettings binds templateArticleId without a prefix.
            db.AddInParameter(command, "@templateArticleId", DbType.Int32, entity.TemplateArticleId);
            db.AddInParameter(command, "@articleSetting", DbType.String, entity.ArticleSettingName);
            db.AddInParameter(command, "@articleSettingValue", DbType.String, entity.ArticleSettingValue);
        }

        /// <summary>
        /// Loads the settings the procedure returns for one template article, using the same row
        /// mapping as the single-row select, so both procedures must return the same columns.
        /// </summary>
        public ArticleSettingCollection GetArticleSettings(int templateArticleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_GetArticleSettings");
            database.AddInParameter(dbCommand, "templateArticleId", DbType.Int32, templateArticleId);

            ArticleSettingCollection result = new ArticleSettingCollection();

            // Rows are read until Read returns false, so an unknown id gives an empty collection.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ArticleSetting entity = new ArticleSetting();
                    PopulateEntityFromReader(reader, entity);
                    result.Add(entity);
                }
            }

            return result;
        }

        /// <summary>
        /// Takes a single site id and clears that site's article settings in one procedure call,
        /// without loading them first.
        /// </summary>
        public void DeleteArticleSettings(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_DeleteArticleSettingsBySiteIdList");

            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(dbCommand);
        }
    }
}
