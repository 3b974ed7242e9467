/*
 * Persists the filter conditions on segment fields, mapping each row's field id, operator and
 * value to a SegmentCondition. The overrides supply BaseDao with procedure names and translate the
 * SegmentOperator enum to and from an int column. The list methods run a procedure, wrap the
 * reader in NullableDataReader and reuse PopulateEntityFromReader for each row. The delete methods
 * remove conditions by site, segment or segment field without reporting how many rows went.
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
	public class SegmentConditionDao : BaseDao<SegmentCondition>, ISegmentConditionDao
	{
		#region Abstract implementations
		protected override string InsertStoredProcedureName
		{
			get { return "adminBulkEmail_AddSegmentCondition"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminBulkEmail_GetSegmentConditionDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminBulkEmail_UpdateSegmentCondition"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminBulkEmail_DeleteSegmentCondition"; }
		}

		/// <summary>
		/// The operator column is cast straight to SegmentOperator with no range check. A stored
		/// value of 7 with no matching member still becomes (SegmentOperator)7 and is not rejected
		/// here.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, SegmentCondition entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			
			entity.SegmentFieldId = reader.GetInt32("segment_field_id");
			entity.Operator = (SegmentOperator) reader.GetInt32("operator" );
			entity.Value = reader.GetString("value");
		
		}

		/// <summary>
		/// Operator goes out as its underlying int, which is the reverse of the cast in
		/// PopulateEntityFromReader. Reordering or renumbering enum members would change what
		/// existing rows mean.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, SegmentCondition entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			
			db.AddInParameter(command, "segmentFieldId", DbType.Int32, entity.SegmentFieldId);
			db.AddInParameter(command, "operator", DbType.Int32, (int)entity.Operator);
			db.AddInParameter(command, "value", DbType.String, entity.Value);
		
		}
		#endregion

		/// <summary>
		/// Returns all conditions on one segment field. An unknown id yields an empty collection,
		/// and no TotalCount is set.
		/// </summary>
		public SegmentConditionCollection GetSegmentConditionsBySegmentField(int segmentFieldId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_GetSegmentConditionsBySegmentFieldIdList");	
			database.AddInParameter(cmd, "segmentFieldId", DbType.Int32, segmentFieldId);
			SegmentConditionCollection segmentConditionCollection = new SegmentConditionCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				while (reader.Read())
				{
					SegmentCondition segmentCondition = new SegmentCondition();
					PopulateEntityFromReader(reader, segmentCondition);
					segmentConditionCollection.Add(segmentCondition);
				}
			}
			return segmentConditionCollection;			
		}
		
		/// <summary>
		/// fieldType is a plain int rather than SegmentFieldType, so callers cast the enum
		/// themselves. The filtering is done by the procedure.
		/// </summary>
		public SegmentConditionCollection GetSegmentConditionsByFieldType(int fieldType) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_GetSegmentConditionsByFieldType");	
			database.AddInParameter(cmd, "fieldType", DbType.Int32, fieldType);
			SegmentConditionCollection segmentConditionCollection = new SegmentConditionCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				while (reader.Read())
				{
					SegmentCondition segmentCondition = new SegmentCondition();
					PopulateEntityFromReader(reader, segmentCondition);
					segmentConditionCollection.Add(segmentCondition);
				}
			}
			return segmentConditionCollection;			
		}
		
		
		/// <summary>
		/// Removes all conditions under a site. ExecuteNonQuery's return value is dropped.
		/// </summary>
		public void DeleteSegmentConditionsBySiteId(int siteId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_DeleteSegmentConditionsBySiteIdList");	
			database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
			database.ExecuteNonQuery(cmd);
		}
		
		/// <summary>
		/// Deletes by segment, which reaches conditions through the segment's fields inside the
		/// procedure, since conditions carry only SegmentFieldId here.
		/// </summary>
		public void DeleteSegmentConditionBySegmentId(int segmentId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_DeleteSegmentConditionBySegmentIdList");	
			database.AddInParameter(cmd, "segmentId", DbType.Int32, segmentId);
			database.ExecuteNonQuery(cmd);
		}
		
		/// <summary>
		/// Removes the conditions on one field. This can be run before that field is deleted if the
		/// database requires child rows to go first.
		/// </summary>
		public void DeleteSegmentConditionBySegmentFieldId(int segmentFieldId) {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand cmd = database.GetStoredProcCommand("adminBulkEmail_DeleteSegmentConditionBySegmentFieldIdList");	
			database.AddInParameter(cmd, "segmentFieldId", DbType.Int32, segmentFieldId);
			database.ExecuteNonQuery(cmd);
		}
		
	}
}
