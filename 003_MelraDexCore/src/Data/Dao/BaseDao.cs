using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao
{
    /// <summary>
    /// Base of the stored-procedure DAOs: single-entity select, insert, update and delete through
    /// the four procedure names a subclass overrides, and the two populate methods that map the
    /// shared columns (id, created, modified, enabled). It implements IDao only, because
    /// DaoFactory registers a DAO by the one interface it has besides IDao.
    /// </summary>
    /// <typeparam name="T">Entity handled by the DAO.</typeparam>
    public abstract class BaseDao<T> : IDao<T> where T : EntityBase, new()
    {
        #region Stored procedure names

        /// <summary>
        /// Gets the stored procedure name for inserting entity. Should be overriden to invoke base stored procedures.
        /// </summary>
        protected virtual string InsertStoredProcedureName
        {
            get { throw NotSupported("insert"); }
        }

        /// <summary>
        /// Gets the stored procedure name for selecting entity. Should be overriden to invoke base stored procedures.
        /// </summary>
        protected virtual string SelectStoredProcedureName
        {
            get { throw NotSupported("select"); }
        }

        /// <summary>
        /// Gets the stored procedure name for updating entity. Should be overriden to invoke base stored procedures.
        /// </summary>
        protected virtual string UpdateStoredProcedureName
        {
            get { throw NotSupported("update"); }
        }

        /// <summary>
        /// Gets the stored procedure name for deleting entity. Should be overriden to invoke base stored procedures.
        /// </summary>
        protected virtual string DeleteStoredProcedureName
        {
            get { throw NotSupported("delete"); }
        }

        #endregion

        #region Populate methods

        /// <summary>
        /// Populates the shared entity fields from the reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected virtual void PopulateEntityFromReader(NullableDataReader reader, T entity)
        {
            entity.Id = reader.GetInt32("id");
            entity.Created = reader.GetDateTime("created");
            entity.Modified = reader.GetDateTime("modified");
            entity.Enabled = reader.GetBoolean("enabled");
        }

        /// <summary>
        /// Adds the shared entity parameters to the command. Id, created and modified are not
        /// added here: Save adds them as the insert or update needs them.
        /// </summary>
        /// <param name="db">The database.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected virtual void PopulateParametersFromEntity(Database db, DbCommand command, T entity)
        {
            db.AddInParameter(command, "enabled", DbType.Boolean, entity.Enabled);
        }

        #endregion

        #region IDao<T> Members

        /// <summary>
        /// Gets the entity against the given Id, or null when there is no such row.
        /// </summary>
        public virtual T GetById(int id)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(SelectStoredProcedureName);
            db.AddInParameter(command, "id", DbType.Int32, id);

            T entity = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    entity = new T();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Inserts the entity when its id is 0, otherwise updates it; the id and times the
        /// procedure returns are written back onto the entity.
        /// </summary>
        public virtual void Save(T entity)
        {
            Database db = DatabaseFactory.CreateDatabase();

            if (entity.Id == 0)
            {
                DbCommand insertCommand = db.GetStoredProcCommand(InsertStoredProcedureName);
                PopulateParametersFromEntity(db, insertCommand, entity);
                db.AddOutParameter(insertCommand, "id", DbType.Int32, 4);
                db.AddOutParameter(insertCommand, "created", DbType.DateTime, 2);
                db.ExecuteNonQuery(insertCommand);

                entity.Id = Convert.ToInt32(db.GetParameterValue(insertCommand, "id"), CultureInfo.InvariantCulture);
                entity.Created = Convert.ToDateTime(db.GetParameterValue(insertCommand, "created"), CultureInfo.InvariantCulture);
                entity.Modified = entity.Created;
            }
            else
            {
                DbCommand updateCommand = db.GetStoredProcCommand(UpdateStoredProcedureName);
                db.AddInParameter(updateCommand, "id", DbType.Int32, entity.Id);
                db.AddOutParameter(updateCommand, "modified", DbType.DateTime, 2);
                PopulateParametersFromEntity(db, updateCommand, entity);
                db.ExecuteNonQuery(updateCommand);

                entity.Modified = Convert.ToDateTime(db.GetParameterValue(updateCommand, "modified"), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Saves the entity. The clearing of every site's cache is done by the CachingInterceptor,
        /// which reads the ClearCache(true) attribute of IDao.SaveAndClearAllSiteCache.
        /// </summary>
        public virtual void SaveAndClearAllSiteCache(T entity)
        {
            Save(entity);
        }

        /// <summary>
        /// Deletes the entity.
        /// </summary>
        public virtual void Delete(T entity)
        {
            DeleteById(entity.Id);
        }

        /// <summary>
        /// Deletes the entity from the database against the given id.
        /// </summary>
        public virtual void DeleteById(int id)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand(DeleteStoredProcedureName);
            db.AddInParameter(command, "id", DbType.Int32, id);
            db.ExecuteNonQuery(command);
        }

        #endregion

        /// <summary>
        /// The error for a procedure name that this DAO does not override.
        /// </summary>
        private NotSupportedException NotSupported(string operation)
        {
            return new NotSupportedException(String.Format(CultureInfo.InvariantCulture,
                "{0} has no {1} stored procedure.", GetType().Name, operation));
        }
    }
}
