/*
 * Reads Operation entities, each carrying a name, either for a subsystem alone or for a role
 * within a subsystem. Only the select procedure is defined. The insert, update and delete name
 * properties throw InvalidOperationException, so any inherited operation that reads one of them
 * fails instead of running a procedure. Both GetOperations overloads follow the same path: they
 * bind integer ids to a list procedure, stream the rows through NullableDataReader and map each
 * row with PopulateEntityFromReader into an OperationCollection.
 */
#region Using Directives

using System;
using System.Text;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;


using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class OperationDao : BaseDao<Operation>, IOperationDao, IDao<Operation>
    {
        /// <summary>
        /// Throws on access, so deletes through the base class cannot be used for operations; the
        /// insert and update names below behave the same way.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { throw new InvalidOperationException(); }
        }

        protected override string InsertStoredProcedureName
        {
            get { throw new InvalidOperationException(); }
        }

        protected override string UpdateStoredProcedureName
        {
            get { throw new InvalidOperationException(); }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicUser_GetOperationDetail"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, Operation entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.Name = reader.GetString("name");
        }

        /// <summary>
        /// Adds the name parameter after the base ones; with no insert or update procedure
        /// available, a base write fails on the procedure name.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Operation entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
        }

        /// <summary>
        /// Returns an empty collection, never null, when the role has no operations in the
        /// subsystem; the using block disposes the reader even if mapping a row throws.
        /// </summary>
        public OperationCollection GetOperations(int roleId, int subsystemId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("publicUser_GetOperationByRoleIdSubsystemIdList");

            database.AddInParameter(dbCommand, "roleId", DbType.Int32, roleId);
            database.AddInParameter(dbCommand, "subsystemId", DbType.Int32, subsystemId);

            OperationCollection collection = new OperationCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Operation entity = new Operation();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Works like the two-argument overload but filters only by subsystemId, through a
        /// different list procedure.
        /// </summary>
        public OperationCollection GetOperations(int subsystemId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("publicUser_GetOperationBySubSystemIdList");

            database.AddInParameter(dbCommand, "subsystemId", DbType.Int32, subsystemId);

            OperationCollection collection = new OperationCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Operation entity = new Operation();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }
    }
}
