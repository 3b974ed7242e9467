/*
 * Reads and writes the extra email addresses attached to a segment, mapping segment_id and email
 * columns to SegmentAdditionalEmail entities. The overrides give BaseDao its four procedure names
 * and the column and parameter mapping. Two overloads fetch a segment's addresses: one returns the
 * full list, and the other passes paging and sort values and reads a totalCount output. Two delete
 * methods remove addresses by site or by segment. Every method opens the default Database through
 * DatabaseFactory and shares no state.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class SegmentAdditionalEmailDao : BaseDao<SegmentAdditionalEmail>, ISegmentAdditionalEmailDao
	{
		#region Abstract implementations
		protected override string InsertStoredProcedureName
		{
			get { return "adminBulkEmail_AddSegmentAdditionalEmail"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminBulkEmail_GetSegmentAdditionalEmailDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminBulkEmail_UpdateSegmentAdditionalEmail"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminBulkEmail_DeleteSegmentAdditionalEmail"; }
		}

		/// <summary>
		/// After the base fields, segment_id and email are copied over. The email is read with
		/// GetString, so whatever that reader returns for a null column ends up in Email.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, SegmentAdditionalEmail entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			
			entity.SegmentId = reader.GetInt32("segment_id");
			entity.Email = reader.GetString("email");
		
		}

		/// <summary>
		/// The parameters segmentId and email are appended after the base ones. Their names must
		/// match the add and update procedures.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, SegmentAdditionalEmail entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			
			db.AddInParameter(command, "segmentId", DbType.Int32, entity.SegmentId);
			db.AddInParameter(command, "email", DbType.String, entity.Email);
		
		}
		#endregion

		/// <summary>
		/// This unpaged overload adds no totalCount output, so TotalCount stays at whatever the
		/// collection sets when it is created. Callers needing a total should use the paged
		/// overload.
		/// </summary>
		public SegmentAdditionalEmailCollection GetSegmentAdditionalEmailsBySegment(int segmentId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_GetSegmentAdditionalEmailsBySegmentIdList");	
			database.AddInParameter(cmd, "segmentId", DbType.Int32, segmentId);
			SegmentAdditionalEmailCollection segmentAdditionalEmailCollection = new SegmentAdditionalEmailCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				while (reader.Read())
				{
					SegmentAdditionalEmail segmentAdditionalEmail = new SegmentAdditionalEmail();
					PopulateEntityFromReader(reader, segmentAdditionalEmail);
					segmentAdditionalEmailCollection.Add(segmentAdditionalEmail);
				}
			}
			return segmentAdditionalEmailCollection;			
		}
		
		/// <summary>
		/// The paging bounds go out as startRowIndex and endRowIndex, and sortBy and sortOrder are
		/// sent as raw strings. Which rows come back, and in what order, is decided entirely by the
		/// procedure. The collection holds only the returned page.
		/// </summary>
		public SegmentAdditionalEmailCollection GetSegmentAdditionalEmailsBySegment(int segmentId, int startIndex, int endIndex, string sortBy, string sortOrder)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_GetSegmentAdditionalEmailsBySegmentIdSortedList");
			database.AddInParameter(cmd, "segmentId", DbType.Int32, segmentId);
			database.AddInParameter(cmd, "startRowIndex", DbType.Int32, startIndex);
			database.AddInParameter(cmd, "endRowIndex", DbType.Int32, endIndex);
			database.AddInParameter(cmd, "sortBy", DbType.String, sortBy);
			database.AddInParameter(cmd, "sortOrder", DbType.String, sortOrder);
			database.AddOutParameter(cmd, "totalCount", DbType.Int32, 0);
			SegmentAdditionalEmailCollection segmentAdditionalEmailCollection = new SegmentAdditionalEmailCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				while (reader.Read())
				{
					SegmentAdditionalEmail segmentAdditionalEmail = new SegmentAdditionalEmail();
					PopulateEntityFromReader(reader, segmentAdditionalEmail);
					segmentAdditionalEmailCollection.Add(segmentAdditionalEmail);
				}
			}
			// This is read after the reader is disposed, because ADO.NET only exposes output
			// values once the reader is closed. The cast throws if the value is DBNull.
			segmentAdditionalEmailCollection.TotalCount = (int)database.GetParameterValue(cmd,"totalCount");
			return segmentAdditionalEmailCollection;
		}
		
		/// <summary>
		/// Deletes every additional email under the site in one procedure call. The affected-row
		/// count is ignored.
		/// </summary>
		public void DeleteSegmentAdditionalEmailsBySiteId(int siteId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_DeleteSegmentAdditionalEmailsBySiteIdList");	
			database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(cmd);
		}
		
		/// <summary>
		/// Clears a segment's extra addresses. This can be done before the segment itself is
		/// deleted when the database requires child rows to go first.
		/// </summary>
		public void DeleteSegmentAdditionalEmailsBySegmentId(int segmentId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_DeleteSegmentAdditionalEmailsBySegmentIdList");	
			database.AddInParameter(cmd, "segmentId", DbType.Int32, segmentId);
			database.ExecuteNonQuery(cmd);
		}
		
	}
}
