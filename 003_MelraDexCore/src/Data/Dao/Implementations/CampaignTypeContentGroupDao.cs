/*
 * Reads and writes campaign type content groups: named, titled groups under a campaign type, each
 * with a content type, minimum and maximum content counts and a truncation length. BaseDao carries
 * the single-record operations through the procedure names and populate overrides below. Three
 * extra methods add a list read by campaign type and bulk deletes by campaign type and by site.
 * The list read reuses PopulateEntityFromReader, so each group comes back in the same shape as a
 * single-record load.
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
    /// CampaignTypeContentGroup Object Dao
    /// </summary>
    public class CampaignTypeContentGroupDao : BaseDao<CampaignTypeContentGroup>, ICampaignTypeContentGroupDao
    {
        #region Abstract Field Declaration
        /// <summary>
        /// Procedure names BaseDao runs for the single-record operations; each must exist in the
        /// target database.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminBulkEmail_AddCampaignTypeContentGroup"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminBulkEmail_GetCampaignTypeContentGroupDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminBulkEmail_UpdateCampaignTypeContentGroup"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminBulkEmail_DeleteCampaignTypeContentGroup"; }
        }
        #endregion

        #region Method - PopulateParametersFromEntity / PopulateEntityFromReader
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, CampaignTypeContentGroup entity)
        {
            // Base parameters go in first, followed by the group's own fields.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "campaignTypeId", DbType.Int32, entity.CampaignTypeId);
            // Name is sent as groupName and read back from group_name, so the property, the
            // parameter and the column all have to change together.
            db.AddInParameter(command, "groupName", DbType.String, entity.Name);
            db.AddInParameter(command, "title", DbType.String, entity.Title);
            // ContentType goes out as its integer value and comes back through an enum cast with
            // no range check.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int) entity.ContentType);
            db.AddInParameter(command, "maxContent", DbType.Int32, entity.MaxContent);
            db.AddInParameter(command, "minContent", DbType.Int32, entity.MinContent);
            db.AddInParameter(command, "truncationLength", DbType.Int32, entity.TruncationLength);
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignTypeContentGroup entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.CampaignTypeId = reader.GetInt32("campaign_type_id");
            entity.Name = reader.GetString("group_name");
            entity.Title = reader.GetString("title");
            entity.ContentType = (ContentType) reader.GetInt32("content_type_id");
            // max_content is read as nullable, so a NULL stays null on the entity, while
            // min_content and truncation_length are read as plain integers.
            entity.MaxContent = reader.GetNullableInt32("max_content");
            entity.MinContent = reader.GetInt32("min_content");
            entity.TruncationLength = reader.GetInt32("truncation_length");
        }
        #endregion

        #region Method - DeleteCampaignTypeContentGroupsByCampaignTypeId
        /// <summary>
        /// Removes all campaign type content groups for a given campaign type id
        /// </summary>
        public void DeleteCampaignTypeContentGroupsByCampaignTypeId(int campaignTypeId)
        {
            // Removes every group of the campaign type in one call and returns nothing.
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignTypeContentGroupsByCampaignTypeIdList");
            database.AddInParameter(command, "campaignTypeId", DbType.Int32, campaignTypeId);
            database.ExecuteNonQuery(command);
        }
        #endregion

        #region Method - GetCampaignTypeContentGroupsByCampaignTypeId
        /// <summary>
        /// Returns a list of campaign type content groups for a given campaign type id
        /// </summary>
        public CampaignTypeContentGroupCollection GetCampaignTypeContentGroupsByCampaignTypeId(int campaignTypeId)
        {
            // Each row is mapped into a new entity; if no rows match, the result is an empty
            // collection rather than null.
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignTypeContentGroupsByCampaignTypeIdList");
            database.AddInParameter(command, "campaignTypeId", DbType.Int32, campaignTypeId);

            var items = new CampaignTypeContentGroupCollection();

            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new CampaignTypeContentGroup();
                    PopulateEntityFromReader(reader, entity);
                    items.Add(entity);
                }
            }

            return items;
        }
        #endregion

        #region Method - DeleteCampaignTypeContentGroupsBySiteId
        /// <summary>
        /// Removes all campaign type content groups for a site
        /// </summary>
        public void DeleteCampaignTypeContentGroupsBySiteId(int siteId)
        {
            // Clears all groups for the site in one call.
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignTypeContentGroupBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }
        #endregion
    }
}
