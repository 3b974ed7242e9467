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
    /// Data access object for Article Resource Setting operations.
    /// </summary>
    public sealed class ArticleResourceSettingDao : BaseDao<ArticleResourceSettings>, IArticleResourceSettingDao
    {
        /// <summary>
        /// Gets the insert stored procedure name.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleResourceSetting"; }
        }

        /// <summary>
        /// Gets the select stored procedure name.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetArticleResourceSettingDetail"; }
        }

        /// <summary>
        /// Gets the update stored procedure name.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleResourceSetting"; }
        }

        /// <summary>
        /// Gets the delete stored procedure name.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleResourceSetting"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleResourceSettings entity)
        {
            // Shared columns are loaded first; settings follow.
            base.PopulateEntityFromReader(reader, entity);

            // A setting hangs off a template resource, not an individual resource, and this id is
            // read as non-nullable.
            entity.TemplateArticleResourceId = reader.GetInt32("template_article_resource_id");
            // Settings are name and value string pairs; the value is kept as text and any typing
            // is up to the caller.
            entity.ArticleResourceSetting = reader.GetString("article_resource_setting");
            entity.ArticleResourceSettingValue = reader.GetString("article_resource_setting_value");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The database.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command,
                                                             ArticleResourceSettings entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            // The template resource id links the setting to its owning template on insert and
            // update.
            db.AddInParameter(command, "templateArticleResourceId", DbType.Int32, entity.TemplateArticleResourceId);
            db.AddInParameter(command, "articleResourceSetting", DbType.String, entity.ArticleResourceSetting);
            db.AddInParameter(command, "articleResourceSettingValue", DbType.String,
                              entity.ArticleResourceSettingValue);
        }

        /// <summary>
        /// Gets the article resource settings.
        /// </summary>
        /// <param name="resourceId">The resource id.</param>
        /// <returns></returns>
        public ArticleResourceSettingsCollection GetArticleResourceSettings(int resourceId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_GetArticleResourceSettings");
            // The argument is named resourceId, and it selects settings by the resource passed in.
            db.AddInParameter(command, "resourceId", DbType.Int32, resourceId);

            ArticleResourceSettingsCollection collection = new ArticleResourceSettingsCollection();

            // No rows give an empty collection, never null.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleResourceSettings instance = new ArticleResourceSettings();
                    PopulateEntityFromReader(reader, instance);

                    collection.Add(instance);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes the resource settings.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteResourceSettings(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Removes all resource settings within the given site in a single call.
            DbCommand command = db.GetStoredProcCommand("adminArticle_DeleteArticleResourceSettingBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }
    }
}
