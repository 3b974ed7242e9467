/*
 * Maps ReviewType rows to entities and back for stored procedures, and gives BaseDao the names of
 * its delete, insert, update and select procedures. PopulateEntityFromReader and
 * PopulateParametersFromEntity define the column and parameter mapping. Each query method opens
 * the default database, runs one site-filtered procedure and fills a ReviewTypeCollection row by
 * row through that reader mapping. The class carries an Interceptor attribute naming
 * CachingInterceptor.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interception.Interceptor(typeof(Caching.CachingInterceptor))]
    public sealed class ReviewTypeDao : BaseDao<ReviewType>, IReviewTypeDao
    {
        protected override string DeleteStoredProcedureName
        {
            get { return "adminReviewType_DeleteReviewType"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminReviewType_AddReviewType"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminReviewType_UpdateReviewType"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicReviewType_GetReviewTypeDetail"; }
        }

        /// <summary>
        /// The base columns are read first. String columns use the plain GetString getter, unlike
        /// the nullable getters RapidTaskDao uses.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ReviewType entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ArticleTypeTemplateId = reader.GetInt32("article_type_template_id");
            entity.Title = reader.GetString("title");
            entity.SortOrder = reader.GetInt32("sort_order");
            entity.SiteId = reader.GetInt32("site_id");
            entity.Description = reader.GetString("description");
            entity.HasImage = reader.GetBoolean("has_image");
            entity.Name = reader.GetString("name");
            entity.ConfirmationEmailTemplate = reader.GetString("confirmation_email_template");
            entity.PublishedEmailTemplate = reader.GetString("published_email_template");
            entity.ReviewTrackingEmails = reader.GetString("review_tracking_emails");
        }

        /// <summary>
        /// These camelCase names must match the parameter names the procedures declare. The base
        /// call adds its own parameters first.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ReviewType entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "articleTypeTemplateId", DbType.Int32, entity.ArticleTypeTemplateId);
            db.AddInParameter(command, "title", DbType.String, entity.Title);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
            db.AddInParameter(command, "hasImage", DbType.Boolean, entity.HasImage);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "confirmationEmailTemplate", DbType.String, entity.ConfirmationEmailTemplate);
            db.AddInParameter(command, "publishedEmailTemplate", DbType.String, entity.PublishedEmailTemplate);
            db.AddInParameter(command, "reviewTrackingEmails", DbType.String, entity.ReviewTrackingEmails);
        }

        /// <summary>
        /// Returns every review type the procedure finds for the site. A site with none gives an
        /// empty collection.
        /// </summary>
        public ReviewTypeCollection GetReviewTypeBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicReviewType_GetReviewTypeDetailBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            ReviewTypeCollection collection = new ReviewTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    // Each row gets a new entity, so no two collection items share an instance.
                    ReviewType entity = new ReviewType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Works like GetReviewTypeBySiteId, except the procedure also receives an article type id
        /// to narrow the result.
        /// </summary>
        public ReviewTypeCollection GetReviewTypeBySiteIdArticleType(int siteId, int articleTypeId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicReviewType_GetReviewTypeDetailBySiteIdArticleTypeId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "articleTypeId", DbType.Int32, articleTypeId);
            ReviewTypeCollection collection = new ReviewTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ReviewType entity = new ReviewType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Returns one page of the site's review types, with the count across all pages in
        /// TotalCount. pageSize and pageIndex go to the procedure unchanged, so whether pages count
        /// from zero or one is decided there.
        /// </summary>
        public ReviewTypeCollection GetReviewType(int siteId, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminReviewType_GetReviewTypeBySiteIdPageList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            // A four-byte Int32 output parameter that the procedure fills with the total row
            // count.
            database.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);
            ReviewTypeCollection collection = new ReviewTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ReviewType entity = new ReviewType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            // Read after the reader is disposed, because ADO.NET providers such as SqlClient
            // populate output parameters only once the reader is closed.
            collection.TotalCount = (int?)database.GetParameterValue(command, "totalRowCount");
            return collection;
        }

        /// <summary>
        /// Returns the site's review types chosen by the forms procedure. Which types qualify is
        /// decided in the database.
        /// </summary>
        public ReviewTypeCollection GetReviewTypesWithForms(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminReviewType_GetReviewTypesWithForms");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            ReviewTypeCollection collection = new ReviewTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ReviewType entity = new ReviewType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }
    }
}
