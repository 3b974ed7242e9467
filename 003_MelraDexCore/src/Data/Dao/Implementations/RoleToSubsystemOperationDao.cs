/*
 * Maps the links between a role and a subsystem operation to stored procedures. The procedure-name
 * and populate overrides give the BaseDao base class the RoleId and SubsystemOperationId columns
 * and parameters. One lookup finds a link from a role, subsystem and operation, and one bulk call
 * deletes by role. Each call creates its own Database, and readers are disposed in using blocks.
 */
using System;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Not sealed, unlike the other DAO classes in this namespace, so it can be subclassed.
    /// </summary>
    public class RoleToSubsystemOperationDao : BaseDao<RoleToSubsystemOperation>, IRoleToSubsystemOperationDao
    {
        protected override string DeleteStoredProcedureName
        {
            get { return "adminUser_DeleteRoleToSubsystemOperation"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminUser_AddRoleToSubsystemOperation"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminUser_UpdateRoleToSubsystemOperation"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicUser_GetRoleToSubsystemOperationDetail"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, RoleToSubsystemOperation entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            // Both ids are read as non-nullable Int32, so these columns must not be null in any
            // row that reaches this method.
            entity.RoleId = reader.GetInt32("role_id");
            entity.SubsystemOperationId = reader.GetInt32("subsystem_operation_id");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, RoleToSubsystemOperation entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "roleId", DbType.Int32, entity.RoleId);
            db.AddInParameter(command, "subsystemOperationId", DbType.Int32, entity.SubsystemOperationId);
        }

        /// <summary>
        /// The lookup takes three ids (role, subsystem and operation), while the entity stores only
        /// RoleId and SubsystemOperationId.
        /// </summary>
        public RoleToSubsystemOperation GetRoleToSubsystemOperation(int roleId, int subsystemId, int operationId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminUser_GetRoleToSubsystemOperationByRoleIdSubsystemIdOperationId");
            db.AddInParameter(command, "roleId", DbType.Int32, roleId);
            db.AddInParameter(command, "subsystemId", DbType.Int32, subsystemId);
            db.AddInParameter(command, "operationId", DbType.Int32, operationId);

            // Stays null when the procedure returns no rows.
            RoleToSubsystemOperation roleToSubsystemOperation = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // The while loop makes a new entity for each row, so when several rows come back,
                // only the last one is returned.
                while (reader.Read())
                {
                    roleToSubsystemOperation = new RoleToSubsystemOperation();
                    PopulateEntityFromReader(reader, roleToSubsystemOperation);
                }
            }
            return roleToSubsystemOperation;
        }

        /// <summary>
        /// Runs the procedure with only the role id and returns nothing. No affected-row count is
        /// read, so the caller cannot tell how many links were removed.
        /// </summary>
        public void DeleteRoleToSubsystemOperations(int roleId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminUser_DeleteRoleToSubsystemOperationByRoleIdList");
            db.AddInParameter(command, "roleId", DbType.Int32, roleId);
            db.ExecuteNonQuery(command);
        }
    }
}
