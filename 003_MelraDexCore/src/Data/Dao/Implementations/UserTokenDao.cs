/*
 * Stores and reads users' login tokens through stored procedures, and finds the token of one user.
 * Reading and writing map the same four values on top of the base mapping: the user id, the token
 * text, the last authentication time and the remember-me flag. The time is read as nullable, so a
 * row may come back without one.
 */
using System;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using System.Data;
using System.Data.Common;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class UserTokenDao : BaseDao<UserToken>, IUserTokenDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminUserToken_AddUserToken"; }
        }
        protected override string SelectStoredProcedureName
        {
            get { return "adminUserToken_GetUserTokenDetails"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminUserToken_UpdateUserToken"; }
        }
        protected override string DeleteStoredProcedureName
        {
            get { return "adminUserToken_DeleteUserToken"; }
        }
        /// <summary>
        /// The last-authenticated time is read with GetNullableDateTime, so a row with no stored
        /// time maps to null on the entity.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, UserToken entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.UserId = reader.GetInt32("user_id");
            entity.Token = reader.GetString("token");
            entity.LastAuthenticatedTimestamp = reader.GetNullableDateTime("last_authenticated_timestamp");
            entity.IsRememberMeEnabled = reader.GetBoolean("is_remember_me_enabled");
        }

        /// <summary>
        /// Parameter names are camel-case forms of the column names read above; the add and update
        /// procedures must declare them. The nullable time is passed through as it is.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, UserToken entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);
            db.AddInParameter(command, "token", DbType.String, entity.Token);
            db.AddInParameter(command, "lastAuthenticatedTimestamp", DbType.DateTime, entity.LastAuthenticatedTimestamp);
            db.AddInParameter(command, "isRememberMeEnabled", DbType.Boolean, entity.IsRememberMeEnabled);
        }


        /// <summary>
        /// Returns null when the user has no token row. With several rows, only the first one the
        /// procedure returns is mapped.
        /// </summary>
        public UserToken GetAuthTokenForUserByUserId(int userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUserToken_GetAuthTokenForUserByUserId");
            database.AddInParameter(command, "userId", DbType.Int32, userId);
            UserToken token = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    token = new UserToken();
                    PopulateEntityFromReader(reader, token);
                }
            }
            return token;
        }
    }
}
