/*
 * Stores and queries email segments for a site, mapping site id, name, SegmentType and a capped
 * flag between procedures and Segment entities. BaseDao receives the four procedure names and the
 * mapping through the overrides. The query methods return a whole site, a site filtered by type
 * and status, or a filtered, sorted page with a totalCount output. Each method builds its own
 * command on the default Database and loops the reader through PopulateEntityFromReader.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Web;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class SegmentDao : BaseDao<Segment>, ISegmentDao
	{
		#region Abstract implementations
		protected override string InsertStoredProcedureName
		{
			get { return "adminBulkEmail_AddSegment"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminBulkEmail_GetSegmentDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminBulkEmail_UpdateSegment"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminBulkEmail_DeleteSegment"; }
		}

		/// <summary>
		/// segment_type is cast to SegmentType without validation, so an undefined number is kept
		/// as is. capped_applicable is read with GetBoolean after the base fields.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, Segment entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			
			entity.SiteId = reader.GetInt32("site_id");
			entity.Name = reader.GetString("name");
			entity.Type = (SegmentType) reader.GetInt32("segment_type" );
			entity.CappedApplicable = reader.GetBoolean("capped_applicable");
		
		}

		/// <summary>
		/// Type is sent as its int value, which matches the cast used when reading. The four names
		/// must match the add and update procedures.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, Segment entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "name", DbType.String, entity.Name);
			db.AddInParameter(command, "segmentType", DbType.Int32, (int)entity.Type);
			db.AddInParameter(command, "cappedApplicable", DbType.Boolean, entity.CappedApplicable);
		
		}
		#endregion

		/// <summary>
		/// Returns every segment of the site in procedure order, with no paging and no TotalCount.
		/// </summary>
		public SegmentCollection GetSegmentsBySite(int siteId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_GetSegmentsBySiteIdList");	
			database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
			SegmentCollection segmentCollection = new SegmentCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				while (reader.Read())
				{
					Segment segment = new Segment();
					PopulateEntityFromReader(reader, segment);
					segmentCollection.Add(segment);
				}
			}
			return segmentCollection;			
		}
		
		/// <summary>
		/// segmentStatus is nullable and is bound to the campaignStatus parameter, so a null leaves
		/// that filter's meaning to the procedure. The type is sent as its int value.
		/// </summary>
		public SegmentCollection GetSegmentsBySiteAndType(int siteId, SegmentType type, int? segmentStatus) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_GetSegmentsBySiteAndTypeList");	
			database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
			database.AddInParameter(cmd, "segmentType", DbType.Int32, (int)type);
			database.AddInParameter(cmd, "@campaignStatus", DbType.Int32, segmentStatus);
			
			SegmentCollection segmentCollection = new SegmentCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				while (reader.Read())
				{
					Segment segment = new Segment();
					PopulateEntityFromReader(reader, segment);
					segmentCollection.Add(segment);
				}
			}
			return segmentCollection;			
		}

		/// <summary>
		/// Removes all segments of the site in one call. If rows in other tables refer to these
		/// segments, whether the delete succeeds depends on how the database handles them.
		/// </summary>
		public void DeleteSegmentsBySiteId(int siteId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_DeleteSegmentsBySiteIdList");	
			database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(cmd);
		}
		/// <summary>
		/// The filters and paging values go to the procedure as is. segmentTypeId may be null,
		/// while campaignStatus is always sent as an int. The procedure applies the name match,
		/// sorting and paging.
		/// </summary>
		public SegmentCollection GetSegmentsBySiteIdFilteringAndPaging(int siteId, int startIndex, int endIndex, string segmentName,int? segmentTypeId,string sortBy,string sortOrder,int campaignStatus) 
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_GetSegmentsBySiteIdFilteringAndPageingList");	
			database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
			database.AddInParameter(cmd, "segmentTypeId", DbType.Int32, segmentTypeId);
			database.AddInParameter(cmd, "startIndex", DbType.Int32, startIndex);
			database.AddInParameter(cmd, "endIndex", DbType.Int32, endIndex);
			database.AddInParameter(cmd, "segmentName", DbType.String, segmentName);
			database.AddInParameter(cmd, "sortBy", DbType.String, sortBy);
			database.AddInParameter(cmd, "sortOrder", DbType.String, sortOrder);
			database.AddInParameter(cmd, "campaignStatus", DbType.Int32, campaignStatus);
			database.AddOutParameter(cmd, "totalCount", DbType.Int32, 0);
			SegmentCollection segmentCollection = new SegmentCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				while (reader.Read())
				{
					Segment segment = new Segment();
					PopulateEntityFromReader(reader, segment);
					
					segmentCollection.Add(segment);
				}
			}
			// This is read after the reader is closed so the output value is set. A DBNull
			// totalCount would make the cast throw.
			segmentCollection.TotalCount = (int)database.GetParameterValue(cmd, "totalCount");
			return segmentCollection;
			
		
		}
	}
}
