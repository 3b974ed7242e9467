/*
 * Reads and writes the links between campaigns and segments through stored procedures. Each method
 * opens the default configured Enterprise Library database, builds a stored procedure command with
 * typed parameters, and either runs it or reads rows. Every CampaignSegment read from a row is
 * filled by PopulateEntityFromReader, which keeps the column mapping in one place. Each list query
 * returns an empty collection, not null, when nothing matches.
 */
using System;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Sealed and without fields, so every method call opens its own database and command.
    /// </summary>
    public sealed class CampaignSegmentDao : BaseDao<CampaignSegment>, ICampaignSegmentDao
    {
        #region IDao implementation

        /// <summary>
        /// These overrides give BaseDao&lt;CampaignSegment&gt; the procedure names for single-row
        /// insert, select, update and delete.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminBulkEmail_AddCampaignSegment"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicBulkEmail_GetCampaignSegmentDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminBulkEmail_UpdateCampaignSegment"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminBulkEmail_DeleteCampaignSegment"; }
        }

        /// <summary>
        /// The base mapping runs first, then the two foreign-key columns are read as ints. A row
        /// whose column names differ from "campaign_id" and "segment_id" will fail here.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignSegment entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.CampaignId = reader.GetInt32("campaign_id");
            entity.SegmentId = reader.GetInt32("segment_id");
        }

        /// <summary>
        /// The parameter names "campaignId" and "segmentId" must match the insert and update
        /// procedures. They are added after whatever the base method adds.
        /// </summary>
        protected override void PopulateParametersFromEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbCommand command, CampaignSegment entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "campaignId", DbType.Int32, entity.CampaignId);
            db.AddInParameter(command, "segmentId", DbType.Int32, entity.SegmentId);
        }
        #endregion

        #region ICampaignSegmentDao implementation

        /// <summary>
        /// The reader is disposed by the using block, which also closes the connection, even if
        /// mapping a row throws.
        /// </summary>
        public CampaignSegmentCollection GetCampaignSegmentsBySegmentId(int segmentId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetCampaignSegmentsBySegmentIdList");
            db.AddInParameter(dbCommand, "segmentId", DbType.Int32, segmentId);

            var campaignSegments = new CampaignSegmentCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var item = new CampaignSegment();
                    this.PopulateEntityFromReader(reader, item);
                    campaignSegments.Add(item);
                }
            }

            return campaignSegments;
        }

        public CampaignSegmentCollection GetCampaignSegmentsByCampaignId(int campaignId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetCampaignSegmentsByCampaignIdList");
            db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);

            CampaignSegmentCollection segments = new CampaignSegmentCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var item = new CampaignSegment();
                    this.PopulateEntityFromReader(reader, item);
                    segments.Add(item);
                }
            }

            return segments;
        }
        /// <summary>
        /// The segment type is cast to int so that the parameter carries its numeric enum value.
        /// </summary>
        public CampaignSegmentCollection GetCampaignSegmentsByCampaignIdAndType(int campaignId, SegmentType segmentType)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicBulkEmail_GetCampaignSegmentsByCampaignIdAndSegmentTypeList");
            db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);
            db.AddInParameter(dbCommand, "segmentType", DbType.Int32, (int)segmentType);

            CampaignSegmentCollection segments = new CampaignSegmentCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var item = new CampaignSegment();
                    this.PopulateEntityFromReader(reader, item);
                    segments.Add(item);
                }
            }
            return segments;
        }

        /// <summary>
        /// Removes rows in bulk by site. ExecuteNonQuery's row count is discarded, so an empty
        /// match is silent.
        /// </summary>
        public void DeleteCampaignSegmentsBySiteId(int siteId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignSegmentsBySiteIdList");
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Same as the site-wide delete but keyed on the campaign, and likewise it reports nothing
        /// back.
        /// </summary>
        public void DeleteCampaignSegmentsByCampaignId(int campaignId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignSegmentsByCampaignIdList");
            db.AddInParameter(dbCommand, "campaignId", DbType.Int32, campaignId);
            db.ExecuteNonQuery(dbCommand);
        }
        #endregion
    }
}
