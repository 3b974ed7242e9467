/*
 * Stores the link between a user and a forum thread together with an email-alert flag. The four
 * procedure-name overrides and the two population overrides serve the inherited BaseDao
 * operations, and the extra queries reuse PopulateEntityFromReader so every row maps the same way.
 * Those queries read all matching rows for a thread, fetch one user's link to a thread, or delete
 * links by site.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Dao class for the UserForumThread Entity
    /// </summary>
    public sealed class UserForumThreadDao : BaseDao<UserForumThread>, IUserForumThreadDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "publicForum_AddUserForumThread"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicForum_GetUserForumThreadDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "publicForum_UpdateUserForumThread"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "publicForum_DeleteUserForumThread"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, UserForumThread entity)
        {
            // The base columns are read first, then the three link columns; a missing column name
            // here makes the reader call fail for every query in this class.
            base.PopulateEntityFromReader(reader, entity);
            entity.UserId = reader.GetInt32("user_id");
            entity.ForumThreadId = reader.GetInt32("forum_thread_id");
            entity.ReceiveEmailAlert = reader.GetBoolean("receive_email_alert");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, UserForumThread entity)
        {
            // The inputs use camelCase names while the reader uses snake_case columns, so both
            // methods must change together when a field is added.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);
            db.AddInParameter(command, "forumThreadId", DbType.Int32, entity.ForumThreadId);
            db.AddInParameter(command, "receiveEmailAlert", DbType.Boolean, entity.ReceiveEmailAlert);
        }

        /// <summary>
        /// Returns every link row for the thread, each with its ReceiveEmailAlert value, and an
        /// empty collection when the thread has none.
        /// </summary>
        public UserForumThreadCollection GetRegisteredUsersForEmailAlert(int forumThreadId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicForum_GetUserForumThreadByThreadIdList");

            database.AddInParameter(command, "forumThreadId", DbType.Int32, forumThreadId);

            var collection = new UserForumThreadCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new UserForumThread();
                    this.PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Both ids must match for a row to return; when no row comes back the method gives null.
        /// </summary>
        public UserForumThread GetUserForumThread(int userId, int threadId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicForum_GetUserForumThreadByUserIdDetail");

            database.AddInParameter(command, "userId", DbType.Int32, userId);
            database.AddInParameter(command, "threadId", DbType.Int32, threadId);

            UserForumThread entity = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // A loop is used, so if the procedure yields several rows each overwrites the
                // previous one and the last row read is returned.
                while (reader.Read())
                {
                    entity = new UserForumThread();
                    this.PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Deletes all the user forum threads records for a perticular site
        /// </summary>
        /// <param name="siteId">Site Id</param>
        public void DeleteUserForumThreads(int siteId)
        {
            //Initialization
            Database database = DatabaseFactory.CreateDatabase();

            // Removes the link rows chosen by the procedure for the given site id; nothing is read
            // back, so the caller gets no count.
            var command = database.GetStoredProcCommand("adminForum_DeleteUserForumThreadBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }
    }
}
