/*
 * Maps campaign content data rows, each tying a campaign to a content id, a campaign type content
 * group and a sort order. BaseDao handles single-record insert, select, update and delete using
 * the procedure names and the two populate overrides here. The public methods add list queries (by
 * campaign, by campaign and group, by campaign with content id and type, and by content id and
 * type) plus bulk deletes by campaign and by site. Every list method builds a command, maps each
 * row into a new entity through PopulateEntityFromReader, and returns the collection, which is
 * empty when no rows come back. Each method runs a single command on a freshly created Database.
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
    /// CampaignContentData Dao
    /// </summary>
    public sealed class CampaignContentDataDao : BaseDao<CampaignContentData>, ICampaignContentDataDao
    {

        /// <summary>
        /// Procedure names BaseDao runs for the single-record operations; each must exist in the
        /// target database.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminBulkEmail_DeleteCampaignContentData"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminBulkEmail_AddCampaignContentData"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminBulkEmail_UpdateCampaignContentData"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminBulkEmail_GetCampaignContentDataDetail"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignContentData entity)
        {
            // Base columns are read first. The four columns below are all read as non-nullable
            // integers, so every procedure that feeds this mapper must return all of them.
            base.PopulateEntityFromReader(reader, entity);
            entity.CampaignId = reader.GetInt32("campaign_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.CampaignTypeContentGroupId = reader.GetInt32("campaign_type_content_group_id");
            // sort_order is copied as stored. This class never reorders rows, so list order is
            // whatever the procedure returns.
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, CampaignContentData entity)
        {
            // The same four values are written back; their names must match the parameters of the
            // insert and update procedures.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "campaignId", DbType.Int32, entity.CampaignId);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "campaignTypeContentGroupId", DbType.Int32, entity.CampaignTypeContentGroupId);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
        }

        /// <summary>
        /// Retrieves a list of campaign content
        /// </summary>
        /// <param name="campaignId">The campaign id</param>
        /// <param name="campaignTypeContentGroupId">The campaign type content group id</param>
        /// <returns></returns>
        public CampaignContentDataCollection GetCampaignContentDataList(int campaignId, int campaignTypeContentGroupId)
        {
            // Filters on both keys. For example, campaign 7 with group 3 returns only group 3's
            // rows within campaign 7.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignContentDataByCampaignIdContentGroupIdList");
            database.AddInParameter(command, "campaignId", DbType.Int32, campaignId);
            database.AddInParameter(command, "campaignTypeContentGroupId", DbType.Int32, campaignTypeContentGroupId);

            CampaignContentDataCollection items = new CampaignContentDataCollection();

            // The reader is disposed when the loop ends, and an empty result still yields an empty
            // collection.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CampaignContentData entity = new CampaignContentData();
                    PopulateEntityFromReader(reader, entity);
                    items.Add(entity);
                }
            }

            return items;
        }

        /// <summary>
        /// Deletes campaign content for a given campaign id
        /// </summary>
        /// <param name="campaignId"></param>
        public void DeleteCampaignContentData(int campaignId)
        {
            // Removes every row for the campaign in one call and returns nothing.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignContentDataByCampaignIdList");
            database.AddInParameter(command, "campaignId", DbType.Int32, campaignId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Retrieves a list of campaign content data
        /// </summary>
        /// <param name="campaignId">The campaign id</param>
        /// <returns></returns>
        public CampaignContentDataCollection GetCampaignContentDataByCampaignId(int campaignId)
        {
            // Same read as GetCampaignContentDataList, but with no group filter, so it covers
            // every content group of the campaign.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignContentDataByCampaignIdList");
            database.AddInParameter(command, "campaignId", DbType.Int32, campaignId);

            CampaignContentDataCollection items = new CampaignContentDataCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CampaignContentData entity = new CampaignContentData();
                    PopulateEntityFromReader(reader, entity);
                    items.Add(entity);
                }
            }

            return items;
        }

        /// <summary>
        /// Deletes all campaign content data by site id
        /// </summary>
        /// <param name="siteId">The site id</param>
        public void DeleteCampaignContentDataList(int siteId)
        {
            // Clears all content data for the site in one call.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignContentDataBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Get the list of campaign content data by campaign id, content id and content type
        /// </summary>
        /// <param name="campaignId">The campaign id</param>
        /// <param name="contentId">The content id</param>
        /// <param name="contentType">The content type</param>
        /// <returns></returns>
        public CampaignContentDataCollection GetCampaignContentDataByCampaignIdContentIdContentType(int campaignId, int contentId, ContentType contentType)
        {
            // Filters on campaign, content id and content type together, with the type sent as its
            // integer value; the result may hold several rows.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignContentDataByCampaignIdContentIdContentType");
            database.AddInParameter(command, "campaignId", DbType.Int32, campaignId);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "contentType", DbType.Int32, (int) contentType);

            CampaignContentDataCollection items = new CampaignContentDataCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CampaignContentData entity = new CampaignContentData();
                    PopulateEntityFromReader(reader, entity);
                    items.Add(entity);
                }
            }

            return items;
        }

        /// <summary>
        /// Retrieves a list of campaign content data
        /// </summary>
        /// <param name="contentId">The content id</param>
        /// <param name="contentType">The content type</param>
        /// <returns></returns>
        public CampaignContentDataCollection GetCampaignContentDataByContentIdContentType(int contentId, ContentType contentType)
        {
            // Takes no campaign parameter, so the filter is on content id and type alone.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignContentDataByContentIdContentType");

            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "contentType", DbType.Int32, (int) contentType);

            CampaignContentDataCollection items = new CampaignContentDataCollection();

            // Rows map through the same PopulateEntityFromReader as every other read here, so each
            // result set must carry all four columns.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CampaignContentData entity = new CampaignContentData();
                    PopulateEntityFromReader(reader, entity);
                    items.Add(entity);
                }
            }

            return items;
        }
    }
}
