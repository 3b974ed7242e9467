/*
 * Stores and reads one score per public user and runs two batch jobs over those scores. The four
 * procedure names let BaseDao do the standard insert, select, update and delete, while the two
 * populate overrides translate between columns and PublicUserScore. The lookup by user id returns
 * the first matching row or null. The depreciation and opt-out methods each repeat one command
 * until the procedure's rowCount output reaches zero, so a single call works through all
 * qualifying rows in batches of batchSize.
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
    public class PublicUserScoreDao : BaseDao<PublicUserScore>, IPublicUserScoreDao
    {
        #region Override Property
        protected override string InsertStoredProcedureName
        {
            get { return "adminAnalytics_AddPublicUserScore"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminAnalytics_GetPublicUserScoreDetail"; }
        }
        protected override string UpdateStoredProcedureName
        {
            get { return "adminAnalytics_UpdatePublicUserScore"; }
        }
        protected override string DeleteStoredProcedureName
        {
            get { return "adminAnalytics_DeletePublicUserScore"; }
        }
        #endregion

        #region Overriden Methods

        protected override void PopulateEntityFromReader(NullableDataReader reader, PublicUserScore entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.PublicUserId = reader.GetInt32("public_user_id");
            entity.PublicUserScoreValue = reader.GetDouble("public_user_score");
            // DepreciatedTimestamp is read with the nullable getter, so a score that has never
            // been depreciated can carry null here.
            entity.DepreciatedTimestamp  = reader.GetNullableDateTime("depreciated_timestamp");
        }

        /// <summary>
        /// Parameter names here carry the @ prefix, as does the lookup by user id. The batch and
        /// delete procedures below pass bare names.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PublicUserScore entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "@publicUserId", DbType.Int32, entity.PublicUserId);
            db.AddInParameter(command, "@publicUserScore", DbType.Double, entity.PublicUserScoreValue);
            db.AddInParameter(command, "@depreciatedTimestamp", DbType.DateTime, entity.DepreciatedTimestamp);
        }

        #endregion

        #region Custom Methods

        public PublicUserScore GetPublicUserScoreByPublicUserId(int publicUserid)
        {
            PublicUserScore entity = null;
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminAnalytics_GetPublicUserScoreByPublicUserId");
            db.AddInParameter(command, "@publicUserId", DbType.Int32, publicUserid);
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is read. With no row the method returns null, so callers must
                // check for it.
                if (reader.Read())
                {
                    entity = new PublicUserScore();
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }
        /// <summary>
        /// Depreciates the public user scores batch by batch until no rows are left.
        /// </summary>
        public void DepreciatePublicUserScore(float depreciationRate, int window, int batchSize)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_DepreciatePublicUserScore");
            database.AddInParameter(command, "depreciationRate", DbType.Double, depreciationRate);
            database.AddInParameter(command, "window", DbType.Int32, window);
            database.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            // rowCount is an output parameter written by the procedure. It is read back after each
            // execution to decide whether another batch is needed.
            database.AddOutParameter(command, "rowCount", DbType.Int32, 0);
            database.ExecuteNonQuery(command);

            // The same command is executed again, inputs unchanged, while rowCount is above zero.
            // For example, reported counts of 500, 500 and 0 mean three executions in total. The
            // procedure must write an integer to rowCount on every run, because the Int32 cast
            // fails on a DBNull output value.
            while ((Int32)database.GetParameterValue(command, "rowCount") > 0)
            {
                database.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// This will optout the subscribers based on optOutscore
        /// </summary>
        public void OptOutPublicUserByScore(int optOutScore , int batchSize)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_UnsubscribeSubscribersListByScore");
            // optOutScore arrives as an int but is sent with DbType.Double.
            database.AddInParameter(command, "optOutScore", DbType.Double, optOutScore);
            database.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            database.AddOutParameter(command, "rowCount", DbType.Int32, 0);
            database.ExecuteNonQuery(command);

            // Uses the same loop as depreciation: it re-executes the unchanged command until the
            // procedure reports a rowCount of zero.
            while ((Int32)database.GetParameterValue(command, "rowCount") > 0)
            {
                database.ExecuteNonQuery(command);
            }
        }

        public void DeletePublicUserScoreByPublicUserId(int publicUserId)
        {
            // Runs the delete procedure keyed by public user id rather than by the entity itself,
            // in one call.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_DeletePublicUserScoreByPublicUserId");
            database.AddInParameter(command, "publicUserId", DbType.Int32, publicUserId);
            database.ExecuteNonQuery(command);
        }
        #endregion

    }
}
