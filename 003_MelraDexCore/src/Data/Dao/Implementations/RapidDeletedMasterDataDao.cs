/*
 * Queues and drains records of deleted master data content, each identified by a content id and a
 * content type. Only insert has a procedure name for BaseDao; select, update and delete are
 * getter-only auto-properties left unassigned here, so they yield null.
 * GetRapidDeletedMasterDataBatch(int) fetches a batch of records, and the string overload of the
 * same name runs the delete procedure for the ids it is given.
 */
#region Namespaces

using System;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

#endregion


namespace MelraDex.Core.Data.Dao.Implementations
{
    public class RapidDeletedMasterDataDao : BaseDao<RapidDeletedMasterData>, IRapidDeletedMasterDataDao
    {
        #region Override Property
        protected override string InsertStoredProcedureName
        {
            get { return "adminLocation_AddRapidDeletedMasterData"; }
        }

        protected override string SelectStoredProcedureName
        {
            get;
        }
        protected override string UpdateStoredProcedureName
        {
            get;
        }
        protected override string DeleteStoredProcedureName
        {
            get;
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// content_type_id is cast straight to MasterDataSyncContentType. A number with no matching
        /// member still becomes an enum value, just an undefined one, and no error is raised.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, RapidDeletedMasterData entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.MasterDataContentId = reader.GetInt32("content_id");
            entity.ContentType = (MasterDataSyncContentType)reader.GetInt32("content_type_id");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, RapidDeletedMasterData entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.MasterDataContentId);
            // ContentType is sent as its underlying int, mirroring the cast in the reader mapping
            // above.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType);
        }

        #endregion

        #region Custom Methods
        /// <summary>
        /// Returns the collection of rapid deleted master data
        /// </summary>
        /// <returns>RapidDeletedMasterDataCollection</returns>
        public RapidDeletedMasterDataCollection GetRapidDeletedMasterDataBatch(int batchSize)
        {
            // batchSize is passed to the procedure, which decides how many rows come back. No rows
            // gives an empty collection, not null.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetRapidDeletedMasterDataBatch");
            database.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            RapidDeletedMasterDataCollection list = new RapidDeletedMasterDataCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RapidDeletedMasterData rapidDeletedMasterData = new RapidDeletedMasterData();
                    PopulateEntityFromReader(reader, rapidDeletedMasterData);
                    list.Add(rapidDeletedMasterData);
                }
            }
            return list;
        }

        /// <summary>
        /// Delete the rapid deleted master data
        /// </summary>
        public void GetRapidDeletedMasterDataBatch(string ids)
        {
            // Runs the delete procedure with all ids packed into one string parameter. This code
            // does not check or parse that string; the procedure reads its format.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_DeleteRapidDeletedMasterDataBatch");
            database.AddInParameter(command, "ids", DbType.String, ids);
            database.ExecuteNonQuery(command);
        }
        #endregion
    }
}
