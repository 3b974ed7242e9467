using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Provides an SQL Server based data access layer for SubsystemOperations.
    /// </summary>
    /// <since>3.4.0</since>
    /// <version>3.7.0</version>
    public class SubsystemOperationDao : BaseDao<SubsystemOperation>, ISubsystemOperationDao
    {
        #region Overrides of BaseDao<SubsystemOperation>

        /// <summary>
        /// Gets the name of the stored procedure used to delete the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to delete the record.
        /// </value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminUser_DeleteSubsystemOperation"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to insert the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to insert the record.
        /// </value>
        protected override string InsertStoredProcedureName
        {
            get { return "adminUser_AddSubsystemOperation"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to update the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to update the record.
        /// </value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminUser_UpdateSubsystemOperation"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to select the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to select the record.
        /// </value>
        protected override string SelectStoredProcedureName
        {
            get { return "publicUser_GetSubsystemOperationDetail"; }
        }

        /// <summary>
        /// Populates the entity's all properties (except parent properties) using the supplied reader.
        /// </summary>
        /// <param name="reader">The reader to read from.</param>
        /// <param name="entity">The entity to populate..</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, SubsystemOperation entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            // The integer ids are cast straight to the enums. A C# enum cast does not check the
            // value, so an id with no matching member becomes an undefined enum value rather than
            // an error.
            entity.Subsystem = (AdminSubsystem) reader.GetInt32("subsystem_id");
            entity.Operation = (AdminOperation)reader.GetInt32("operation_id");
        }

        /// <summary>
        /// Populates the supplied command's parameters collection using the supplied entity.
        /// </summary>
        /// <param name="db">The database object used.</param>
        /// <param name="command">The command whose parameters will be populated.</param>
        /// <param name="entity">The entity containing values to populate command with.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, SubsystemOperation entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // The enums are cast back to int for the procedure. The enum values must stay equal to
            // the database ids in both directions.
            db.AddInParameter(command, "subsystemId", System.Data.DbType.Int32, (int)entity.Subsystem);
            db.AddInParameter(command, "operationId", System.Data.DbType.Int32, (int)entity.Operation);
        }

        #endregion

        /// <summary>
        /// Gets the operations and subsystems belonging to the supplied role.
        /// </summary>
        /// <param name="roleId">The role which the records belong to.</param>
        /// <returns>The operations subsystems and accompanying actions.</returns>
        public SubsystemOperationCollection GetSubsystemOperations(int roleId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Returns every subsystem/operation pair linked to the role. A role with none gives an
            // empty collection.
            DbCommand command = db.GetStoredProcCommand("adminUser_GetSubsystemOperationByRoleIdList");
            db.AddInParameter(command, "roleId", System.Data.DbType.Int32, roleId);
            var result = new SubsystemOperationCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var item = new SubsystemOperation();
                    PopulateEntityFromReader(reader, item);
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the subsystem operation.
        /// </summary>
        /// <param name="subsystemId">The subsystem id.</param>
        /// <param name="operationId">The operation id.</param>
        /// <returns>The subsystem operation.</returns>
        public SubsystemOperation GetSubsystemOperation(int subsystemId, int operationId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminUser_GetSubsystemOperationBySubsystemIdOperationId");

            db.AddInParameter(command, "subsystemId", System.Data.DbType.Int32, subsystemId);

            db.AddInParameter(command, "operationId", System.Data.DbType.Int32, operationId);

            // Stays null when no row matches. Only the first row is read, even if the procedure
            // returns more.
            SubsystemOperation result = null;
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    result = new SubsystemOperation();
                    PopulateEntityFromReader(reader, result);
                }
            }
            return result;
        }
    }
}
