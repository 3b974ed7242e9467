using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Provides an SQL Server based data access layer for Subsystems.
    /// </summary>
    /// <since>3.4.0</since>
    /// <version>3.7.0</version>
    [Interceptor(typeof(CachingInterceptor))]
    public class SubsystemDao : BaseDao<Subsystem>, ISubsystemDao
    {
        #region Overrides of BaseDao<Subsystem>

        /// <summary>
        /// Gets the name of the stored procedure used to delete the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to delete the record.
        /// </value>
        protected override string DeleteStoredProcedureName
        {
            // Subsystems cannot be deleted, inserted or updated through this class. Any base
            // operation that asks for one of these three names throws InvalidOperationException.
            get { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to insert the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to insert the record.
        /// </value>
        protected override string InsertStoredProcedureName
        {
            get { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to update the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to update the record.
        /// </value>
        protected override string UpdateStoredProcedureName
        {
            get { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to select the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to select the record.
        /// </value>
        protected override string SelectStoredProcedureName
        {
            // Select is the only single-record operation with a procedure name.
            get { return "publicUser_GetSubsystemDetail"; }
        }

        /// <summary>
        /// Populates the entity's all properties (except parent properties) using the supplied reader.
        /// </summary>
        /// <param name="reader">The reader to read from.</param>
        /// <param name="entity">The entity to populate..</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Subsystem entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            // Name is the only column read beyond the base columns.
            entity.Name = reader.GetString("name");
        }

        /// <summary>
        /// Populates the supplied command's parameters collection using the supplied entity.
        /// </summary>
        /// <param name="db">The database object used.</param>
        /// <param name="command">The command whose parameters will be populated.</param>
        /// <param name="entity">The entity containing values to populate command with.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Subsystem entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "name", System.Data.DbType.String, entity.Name);
        }

        #endregion

        /// <summary>
        /// Gets the subsystems.
        /// </summary>
        /// <returns>Subsystems.</returns>
        public SubsystemCollection GetSubsystems()
        {
            // Takes no parameters and returns every subsystem the procedure yields. An empty
            // result set gives an empty collection.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicUser_GetSubsystemList");
            var subsystems = new SubsystemCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var subsystem = new Subsystem();
                    PopulateEntityFromReader(reader, subsystem);
                    subsystems.Add(subsystem);
                }
            }
            return subsystems;
        }
    }
}
