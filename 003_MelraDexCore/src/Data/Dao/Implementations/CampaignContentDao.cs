/*
 * Loads, saves and deletes campaign content: content text stored per pane and keyed by content
 * type, content id and email template. BaseDao handles single-record insert, select, update and
 * delete through the four procedure names and the two populate overrides. The other methods run
 * their own procedures to look content up by type and id, by pane, or by template and pane, and to
 * bulk delete by type and id, by site, or by template. Every read goes through
 * PopulateEntityFromReader, so a column change there affects all of them. Each method opens its
 * own Database and runs one command.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// CampaignContent Dao
    /// </summary>
    public sealed class CampaignContentDao : BaseDao<CampaignContent>, ICampaignContentDao
    {
        /// <summary>
        /// Procedure names BaseDao runs for the single-record operations; each must exist in the
        /// target database.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminBulkEmail_AddCampaignContent"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminBulkEmail_GetCampaignContentDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminBulkEmail_UpdateCampaignContent"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminBulkEmail_DeleteCampaignContent"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignContent entity)
        {
            // Base columns come first. content_type_id, content_id, pane, content and
            // email_template_id must appear in every result set read through this method.
            base.PopulateEntityFromReader(reader, entity);
            // The stored id is cast to ContentType with no range check, so an id with no matching
            // enum member loads as a bare number.
            entity.ContentType = (ContentType) reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.Pane = reader.GetString("pane");
            entity.Content = reader.GetString("content");
            entity.EmailTemplateId = reader.GetInt32("email_template_id");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, CampaignContent entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // ContentType is sent as its integer value, the same form that is read back from
            // content_type_id.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int) entity.ContentType);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "pane", DbType.String, entity.Pane);
            db.AddInParameter(command, "content", DbType.String, entity.Content);
            db.AddInParameter(command, "emailTemplateId", DbType.Int32, entity.EmailTemplateId);
        }

        /// <summary>
        /// Retrieves a list of campaign content
        /// </summary>
        /// <param name="contentType">The content type</param>
        /// <param name="contentId">The content id</param>
        /// <returns></returns>
        public CampaignContentCollection GetCampaignContent(ContentType contentType, int contentId)
        {
            // Returns every row the procedure yields for this type and id; if none match, the
            // result is an empty collection rather than null.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignContentByContentTypeContentIdList");
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int) contentType);

            CampaignContentCollection items = new CampaignContentCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CampaignContent entity = new CampaignContent();
                    PopulateEntityFromReader(reader, entity);
                    items.Add(entity);
                }
            }

            return items;
        }

        /// <summary>
        /// Retrieves campaign content for the given pane
        /// </summary>
        /// <param name="contentType">The content type</param>
        /// <param name="contentId">The content id</param>
        /// <param name="pane">The pane</param>
        /// <returns></returns>
        public CampaignContent GetCampaignContent(ContentType contentType, int contentId, string pane)
        {
            // Narrows the lookup to a single pane; the result is null when the procedure returns
            // no row.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignContentByContentTypeContentIdPane");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int) contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "pane", DbType.String, pane);

            CampaignContent campaignContent = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // Only the first row is read, and any later rows are ignored.
                if (reader.Read())
                {
                    campaignContent = new CampaignContent();
                    PopulateEntityFromReader(reader, campaignContent);
                }
            }

            return campaignContent;
        }

        /// <summary>
        /// Deletes all CampaignContent objects for a given content id and type
        /// </summary>
        /// <param name="contentType">The content type</param>
        /// <param name="contentId">The content id</param>
        public void DeleteCampaignContent(ContentType contentType, int contentId)
        {
            // Removes all rows for this type and id in one call and returns nothing.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignContentByContentTypeContentIdList");
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, contentType);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Returns the content for a particular template and pane
        /// </summary>
        /// <param name="contentType">The content type</param>
        /// <param name="contentId">The content id</param>
        /// <param name="emailTemplateId">The email template id</param>
        /// <param name="pane">The pane</param>
        /// <returns></returns>
        public CampaignContent GetTemplatePaneContent(ContentType contentType, int contentId, int emailTemplateId, string pane)
        {
            // Adds the template to the pane lookup. For example, content 5, template 12 and pane
            // "header" read at most one row; null means the procedure returned none.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignContentByContentTypeContentIdTemplateIdPaneDetail");

            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int) contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "emailTemplateId", DbType.Int32, emailTemplateId);
            database.AddInParameter(command, "pane", DbType.String, pane);


            CampaignContent campaignContent = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // As in the pane lookup, only the first row is mapped and any later rows are
                // ignored.
                if (reader.Read())
                {
                    campaignContent = new CampaignContent();
                    PopulateEntityFromReader(reader, campaignContent);
                }
            }

            return campaignContent;
        }

        /// <summary>
        /// Deletes all campaign content by siteId
        /// </summary>
        /// <param name="siteId">The siteId</param>
        public void DeleteCampaignContentBySiteIdList(int siteId)
        {
            // Clears all campaign content belonging to the site in one call.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignContentBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes all campaign content for this ContentType and TemplateId
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="templateId"></param>
        public void DeleteCampaignContentOfTemplate(ContentType contentType, int templateId)
        {
            // This procedure takes its parameters as contentType and templateId, not the
            // contentTypeId name the other procedures use, so renaming one set does not carry over
            // to the other.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignContentOfTemplateList");
            database.AddInParameter(command, "contentType", DbType.Int32, (int) contentType);
            database.AddInParameter(command, "templateId", DbType.Int32, templateId);
            database.ExecuteNonQuery(command);
        }
    }
}
