/*
 * Stores and builds automatic links between content items. Each link records a content item, an
 * associated item, the site and type of each, and a score. BaseDao uses the procedure names and
 * mapping here for single-row operations. GenerateArticleToArticleAssociation turns a procedure's
 * node counts into candidate article links without saving them, and GetContentToContentAuto
 * fetches one existing link. The two delete methods clear links either by content item or by site,
 * and the class is marked for interception by CachingInterceptor.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof(CachingInterceptor))]
    public class ContentToContentAutoDao : BaseDao<ContentToContentAuto>, IContentToContentAutoDao
    {
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminPlatform_DeleteContentToContentAuto";
            }
        }

        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminPlatform_AddContentToContentAuto";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicPlatform_GetContentToContentAutoDetail";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminPlatform_UpdateContentToContentAuto";
            }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, ContentToContentAuto entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            // Both sides of the link are read in full, including a separate site id for each side.
            entity.AssociatedContentId = reader.GetInt32("associated_content_id");
            entity.AssociatedContentType =
                (ContentType)reader.GetInt32("associated_content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.SiteId = reader.GetInt32("site_id");
            entity.AssociatedSiteId = reader.GetInt32("associated_site_id");
            entity.Score = reader.GetInt32("score");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentToContentAuto entity)
        {
            // Base parameters come first, followed by the seven link fields with both content
            // types sent as integers.
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "associatedContentId", DbType.Int32, entity.AssociatedContentId);
            db.AddInParameter(command, "associatedContentTypeId", DbType.Int32, (int)entity.AssociatedContentType);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "associatedSiteId", DbType.Int32, entity.AssociatedSiteId);
            db.AddInParameter(command, "score", DbType.Int32, entity.Score);

        }

        /// <summary>
        /// Only articleId and targetedArticleTypeId reach the procedure; score is a weight applied
        /// in code. Each returned row becomes one unsaved link whose ContentId is the source
        /// article. Types, sites and the remaining fields stay at their default values, and an
        /// empty result gives an empty collection.
        /// </summary>
        public ContentToContentAutoCollection GenerateArticleToArticleAssociation(int articleId, int targetedArticleTypeId, int score)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminPlatform_GetArticleToArticleAssociation");
            database.AddInParameter(command, "articleId", DbType.Int32, articleId);
            database.AddInParameter(command, "targetedArticleTypeId", DbType.Int32, targetedArticleTypeId);

            ContentToContentAutoCollection contentToContentAutoList = new ContentToContentAutoCollection();

            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var article = new ContentToContentAuto();

                    article.ContentId = articleId;
                    article.AssociatedContentId = reader.GetInt32("associated_content_id");
                    // Weighted score example: a row with node_count 4 and a score argument of 5
                    // gives Score 20, and a score argument of 0 makes every generated link score
                    // 0.
                    article.Score = reader.GetInt32("node_count") * score;

                    contentToContentAutoList.Add(article);
                }
            }

            return contentToContentAutoList;
        }

        /// <summary>
        /// Unlike the base select, this finds a link by its full key: site, both content ids and
        /// both content types.
        /// </summary>
        public ContentToContentAuto GetContentToContentAuto(int siteId, int contentId, int associateContentId, ContentType contentType, ContentType associateContentType)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("publicPlatform_GetContentToContentAuto");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "associateContentId", DbType.Int32, associateContentId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "associateContentTypeId", DbType.Int32, (int)associateContentType);

            ContentToContentAuto article = null;

            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // Every row is read and the last one kept, so with several matches the final row
                // wins; with no match the result stays null.
                while (reader.Read())
                {
                    article = new ContentToContentAuto();
                    PopulateEntityFromReader(reader, article);
                }
            }

            return article;
        }

        /// <summary>
        /// Deletes links by content id, content type and associated content type. No site id is
        /// sent, so any limit by site is set inside the procedure.
        /// </summary>
        public void DeleteContentToContentAutoByContentId(int contentId, ContentType contentType,
                                                          ContentType associatedContentType)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminPlatform_DeleteContentToContentAutoByContentId");
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            // Convert.ToInt32 with the invariant culture yields the enum's underlying integer, the
            // same value a plain cast gives elsewhere in this class.
            database.AddInParameter(command, "contentTypeId", DbType.Int32,
                Convert.ToInt32(contentType, CultureInfo.InvariantCulture));
            database.AddInParameter(command, "associatedContentTypeId", DbType.Int32,
                Convert.ToInt32(associatedContentType, CultureInfo.InvariantCulture));

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the automatic links of every content item of the site.
        /// </summary>
        public void DeleteContentToContentAutoBySiteId(int siteId)
        {
            // Like every public method here, this builds its own command against the default
            // database rather than going through BaseDao, and returns no count of removed links.
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminPlatform_DeleteContentToContentAutoBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

    }
}
