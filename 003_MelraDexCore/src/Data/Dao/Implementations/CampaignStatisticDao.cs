/*
 * Stores and reads per-campaign counters, such as bounces, opens, clicks and sends, through stored
 * procedures. The same ten counter fields are bound as parameters when writing and read back as
 * columns when loading, so the two mappings must change together. Single lookups return null when
 * no row exists. The filtered list builds its SQL with CampaignStatisticsQueryBuilder and runs it
 * through a generic procedure that returns a total count.
 */
using System;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.SqlClient;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Sealed and without fields, so each call opens the default configured database on its own.
    /// </summary>
    public sealed class CampaignStatisticDao : BaseDao<CampaignStatistic>, ICampaignStatisticDao
    {
        #region IDao implementation

        /// <summary>
        /// These overrides give BaseDao&lt;CampaignStatistic&gt; the procedure names for its
        /// single-row operations.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminBulkEmail_AddCampaignStatistic"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminBulkEmail_GetCampaignStatisticDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminBulkEmail_UpdateCampaignStatistic"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminBulkEmail_DeleteCampaignStatistic"; }
        }

        /// <summary>
        /// Binds each counter as an Int32 after the base parameters. Every name here must exist on
        /// the insert and update procedures, or those calls fail.
        /// </summary>
        protected override void PopulateParametersFromEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbCommand command, CampaignStatistic entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "campaignId", DbType.Int32, entity.CampaignId);
            db.AddInParameter(command, "hardBounces", DbType.Int32, entity.HardBounces);
            db.AddInParameter(command, "softBounces", DbType.Int32, entity.SoftBounces);
            db.AddInParameter(command, "unsubscribes", DbType.Int32, entity.Unsubscribes);
            db.AddInParameter(command, "forwards", DbType.Int32, entity.Forwards);
            db.AddInParameter(command, "forwardsOpens", DbType.Int32, entity.ForwardsOpens);
            db.AddInParameter(command, "opens", DbType.Int32, entity.Opens);
            db.AddInParameter(command, "clicks", DbType.Int32, entity.Clicks);
            db.AddInParameter(command, "uniqueClicks", DbType.Int32, entity.UniqueClicks);
            db.AddInParameter(command, "emailsSent", DbType.Int32, entity.EmailsSent);
        }

        /// <summary>
        /// Reads the counters in the same order as the parameters above. Each column name must be
        /// present in every result set passed here, including the one from the generated query in
        /// GetCampaignStatistics.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignStatistic entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.CampaignId = reader.GetInt32("campaign_id");
            entity.HardBounces = reader.GetInt32("hard_bounces");
            entity.SoftBounces = reader.GetInt32("soft_bounces");
            entity.Unsubscribes = reader.GetInt32("unsubscribes");
            entity.Forwards = reader.GetInt32("forwards");
            entity.ForwardsOpens = reader.GetInt32("forwards_opens");
            entity.Opens = reader.GetInt32("opens");
            entity.Clicks = reader.GetInt32("clicks");
            entity.UniqueClicks = reader.GetInt32("unique_clicks");
            entity.EmailsSent = reader.GetInt32("emails_sent");
        }
        #endregion

        /// <summary>
        /// Only the first row is mapped. The method returns null, not an empty object, when the
        /// campaign has no statistic row.
        /// </summary>
        public CampaignStatistic GetCampaignStatistic(int campaignId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminBulkEmail_GetCampaignStatisticByCampaignId");
            db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);

            CampaignStatistic campaignStatistic = null;
            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                if (reader.Read())
                {
                    campaignStatistic = new CampaignStatistic();
                    this.PopulateEntityFromReader(reader, campaignStatistic);
                }
            }

            return campaignStatistic;
        }

        /// <summary>
        /// Bulk delete by site. The affected-row count from ExecuteNonQuery is discarded.
        /// </summary>
        public void DeleteCampaignStatisticsBySiteId(int siteId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignStatisticBySiteIdList");
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Bulk delete by campaign. The affected-row count is likewise discarded.
        /// </summary>
        public void DeleteCampaignStatisticByCampaignId(int campaignId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignStatisticByCampaignIdList");
            db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// The query text comes from CampaignStatisticsQueryBuilder and is sent as the "query"
        /// parameter, together with an optional name value and a totalCount output.
        /// </summary>
        public CampaignStatisticCollection GetCampaignStatistics(CampaignStatisticsQueryParameter parameters)
        {
            var queryBuilder = new CampaignStatisticsQueryBuilder(parameters);
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
            db.AddInParameter(dbCommand, "query", DbType.String, queryBuilder.BuildQuery());

            // When CampaignName is null or empty, no param1 parameter is sent at all.
            if (!string.IsNullOrEmpty(parameters.CampaignName))
            {
                db.AddInParameter(dbCommand, "param1", DbType.String, parameters.CampaignName);
            }
            // The size argument is sizeof(Int32), which is 4.
            db.AddOutParameter(dbCommand, "totalCount", DbType.Int32, sizeof(Int32));
            var campaignStatistics = new CampaignStatisticCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    CampaignStatistic campaignStatistic = new CampaignStatistic();
                    this.PopulateEntityFromReader(reader, campaignStatistic);
                    campaignStatistics.Add(campaignStatistic);
                }
            }
            // Read after the using block, because output values are only available once the reader
            // is closed. A DBNull totalCount makes this unboxing cast throw.
            campaignStatistics.TotalCount = (int)db.GetParameterValue(dbCommand, "totalCount");
            return campaignStatistics;
        }
    }
}
