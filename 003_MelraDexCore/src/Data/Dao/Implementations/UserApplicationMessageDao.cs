/*
 * Stores, reads and deletes per-user flags that record whether a given application message is
 * shown, using stored procedures. The four procedure-name overrides and the two mapping overrides
 * connect the entity to BaseDao. Each mapping adds the user id, the message id and the show flag
 * after the base call. The extra methods look up one user-and-message pair or delete rows by user,
 * by message or by site.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Caching;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Marks the class for interception by CachingInterceptor; how calls are cached is defined in
    /// that interceptor.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class UserApplicationMessageDao : BaseDao<UserApplicationMessage>, IUserApplicationMessageDao
    {
        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteUserApplicationMessage"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddUserApplicationMessage"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateUserApplicationMessage"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetUserApplicationMessageDetail"; }
        }

        /// <summary>
        /// The columns user_id, application_message_id and show must come back from both the detail
        /// procedure and adminPlatform_GetUserApplicationMessage, because GetUserApplicationMessage
        /// maps through this method as well.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, UserApplicationMessage entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.UserId = reader.GetInt32("user_id");
            entity.MessageId = reader.GetInt32("application_message_id");
            entity.Show = reader.GetBoolean("show");
        }

        /// <summary>
        /// The message id is sent as applicationMessageId although the property is MessageId. The
        /// procedures must declare these exact parameter names as well as those added by the base.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, UserApplicationMessage entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);
            db.AddInParameter(command, "applicationMessageId", DbType.Int32, entity.MessageId);
            db.AddInParameter(command, "show", DbType.Boolean, entity.Show);
        }

        /// <summary>
        /// Returns null when the user has no row for this message. If the procedure yields several
        /// rows, only the first is mapped.
        /// </summary>
        public UserApplicationMessage GetUserApplicationMessage(int userId, int messageId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetUserApplicationMessage");
            database.AddInParameter(command, "userId", DbType.Int32, userId);
            database.AddInParameter(command, "applicationMessageId", DbType.Int32, messageId);
            UserApplicationMessage userMessage = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    userMessage = new UserApplicationMessage();
                    PopulateEntityFromReader(reader, userMessage);
                }
            }
            return userMessage;
        }

        /// <summary>
        /// Deletes by user id alone; the call carries no message or site filter.
        /// </summary>
        public void DeleteUserApplicationMessagesForUser(int userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteUserApplicationMessagesForUser");
            database.AddInParameter(command, "userId", DbType.Int32, userId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes by message id alone, across whatever users the procedure matches.
        /// </summary>
        public void DeleteUserApplicationMessagesForMessage(int applicationMessageId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteUserApplicationMessagesForMessage");
            database.AddInParameter(command, "applicationMessageId", DbType.Int32, applicationMessageId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes by site id alone; neither user nor message narrows the call.
        /// </summary>
        public void DeleteUserApplicationMessagesForSite(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteUserApplicationMessagesForSite");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }
    }
}
