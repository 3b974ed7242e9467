/*
 * Maps the fields a segment is built from, with segment id, an optional field id, a
 * SegmentFieldType and a field name, to SegmentField entities. The overrides supply BaseDao with
 * procedure names and translate between columns and parameters. The query returns a segment's
 * fields, and the delete methods remove fields by site or by segment. Each call opens the default
 * Database through DatabaseFactory.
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
	public class SegmentFieldDao : BaseDao<SegmentField>, ISegmentFieldDao
	{
		#region Abstract implementations
		protected override string InsertStoredProcedureName
		{
			get { return "adminBulkEmail_AddSegmentField"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminBulkEmail_GetSegmentFieldDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminBulkEmail_UpdateSegmentField"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminBulkEmail_DeleteSegmentField"; }
		}

		/// <summary>
		/// field_id is read with GetNullableInt32, so a field with no id comes back as null.
		/// field_type is cast to SegmentFieldType without a range check.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, SegmentField entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			
			entity.SegmentId = reader.GetInt32("segment_id");
			entity.FieldId = reader.GetNullableInt32("field_id");
			entity.FieldType = (SegmentFieldType) reader.GetInt32("field_type" );
			entity.FieldName = reader.GetString("field_name");
		
		}

		/// <summary>
		/// FieldType is sent as its int value. FieldId is passed as the nullable value with
		/// DbType.String.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, SegmentField entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			
			db.AddInParameter(command, "segmentId", DbType.Int32, entity.SegmentId);
			db.AddInParameter(command, "fieldId", DbType.String, entity.FieldId);
			db.AddInParameter(command, "fieldType", DbType.Int32, (int)entity.FieldType);
			db.AddInParameter(command, "fieldName", DbType.String, entity.FieldName);
		
		}
		#endregion

		/// <summary>
		/// Returns all fields of the segment, with an empty collection when there are none. No
		/// TotalCount is set.
		/// </summary>
		public SegmentFieldCollection GetSegmentFieldsBySegment(int segmentId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_GetSegmentFieldsBySegmentIdList");	
			database.AddInParameter(cmd, "segmentId", DbType.Int32, segmentId);
			SegmentFieldCollection segmentFieldCollection = new SegmentFieldCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				while (reader.Read())
				{
					SegmentField segmentField = new SegmentField();
					PopulateEntityFromReader(reader, segmentField);
					segmentFieldCollection.Add(segmentField);
				}
			}
			return segmentFieldCollection;			
		}
		
		
		/// <summary>
		/// Deletes every segment field under the site. The affected-row count is ignored.
		/// </summary>
		public void DeleteSegmentFieldsBySiteId(int siteId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_DeleteSegmentFieldsBySiteIdList");	
			database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(cmd);
		}
		
		/// <summary>
		/// Removes a segment's fields. This can be done before the segment itself is deleted if the
		/// database requires child rows to go first.
		/// </summary>
		public void DeleteSegmentFieldBySegmentId(int segmentId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_DeleteSegmentFieldBySegmentIdList");	
			database.AddInParameter(cmd, "segmentId", DbType.Int32, segmentId);
			database.ExecuteNonQuery(cmd);
		}
		
	}
}
