/*
 * Stores and reads public user login records, which hold a site id, an email, a password,
 * password-reset data, failed-attempt counters and lock state, through stored procedures. The name
 * and mapping overrides feed the inherited BaseDao operations, and the public methods build their
 * own commands against the configured default Database. Each single-record lookup maps at most one
 * row and returns null when none comes back. The paged list also reports a count through an output
 * parameter that is read only after its reader is disposed. The class has no fields, so methods
 * share no state, and the public deletes work by site or by user.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System.Data.Common;

    using Microsoft.Practices.EnterpriseLibrary.Data;

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;

    public sealed class PublicUserLoginDao : BaseDao<PublicUserLogin>, IPublicUserLoginDao
    {
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "publicUser_AddPublicUserLogin";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicUser_GetPublicUserLoginDetail";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "publicUser_UpdatePublicUserLogin";
            }
        }

        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminUser_DeletePublicUserLogin";
            }
        }

        /// <summary>
        /// Base parameters go first; the nine login parameters follow and must match the names the
        /// insert and update procedures declare. LastLoginAttemptTime is sent under the name
        /// attemptedTime, not under a name that mirrors the property.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PublicUserLogin entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, entity.PublicUserId);
            db.AddInParameter(command, "email", System.Data.DbType.String, entity.Email);
            db.AddInParameter(command, "password", System.Data.DbType.String, entity.Password);
            db.AddInParameter(command, "passwordResetKey", System.Data.DbType.String, entity.PasswordResetKey);
            db.AddInParameter(command, "passwordResetTimestamp", System.Data.DbType.DateTime, entity.PasswordResetTimestamp);
            db.AddInParameter(command, "attemptedTime", System.Data.DbType.DateTime, entity.LastLoginAttemptTime);
            db.AddInParameter(command, "loginAttempts", System.Data.DbType.Int32, entity.LoginAttempts);
            db.AddInParameter(command, "isLocked", System.Data.DbType.Boolean, entity.IsLocked);
        }

        /// <summary>
        /// All four lookups and the paged list use this mapper, so each of their procedures must
        /// return all nine columns; only the reset timestamp and last attempt time are read with
        /// GetNullableDateTime into nullable properties.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PublicUserLogin entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetInt32("site_id");
            entity.PublicUserId = reader.GetInt32("public_user_id");
            entity.Email = reader.GetString("email");
            entity.Password = reader.GetString("password");
            entity.PasswordResetKey = reader.GetString("password_reset_key");
            entity.PasswordResetTimestamp = reader.GetNullableDateTime("password_reset_timestamp");
            entity.LastLoginAttemptTime = reader.GetNullableDateTime("last_login_attempt_time");
            entity.LoginAttempts = reader.GetInt32("login_attempts");
            entity.IsLocked = reader.GetBoolean("is_locked");
        }

        /// <summary>
        /// Filters by email and site together; only the first returned row is mapped, and null
        /// comes back when none matches.
        /// </summary>
        public PublicUserLogin GetPublicUserLoginByEmailSiteId(string email, int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = (DbCommand)db.GetStoredProcCommand("publicUser_GetPublicUserLoginByEmailSiteDetail");

            db.AddInParameter(command, "email", System.Data.DbType.String, email);
            db.AddInParameter(command, "siteId", System.Data.DbType.String, siteId);

            PublicUserLogin item = null;

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    item = new PublicUserLogin();
                    this.PopulateEntityFromReader(reader, item);
                }
            }

            return item;
        }

        /// <summary>
        /// Filters by email alone, with no site; if the procedure returns several rows, only the
        /// first is mapped and the rest are ignored.
        /// </summary>
        public PublicUserLogin GetPublicUserLoginByEmail(string email)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = (DbCommand)db.GetStoredProcCommand("publicUser_GetPublicUserLoginByEmailDetail");

            db.AddInParameter(command, "email", System.Data.DbType.String, email);

            PublicUserLogin item = null;

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    item = new PublicUserLogin();
                    this.PopulateEntityFromReader(reader, item);
                }
            }

            return item;
        }

        /// <summary>
        /// The user id is sent as userId, not as publicUserId the way
        /// GetPublicUserLoginByPublicUserId sends it, so the two procedures expect different
        /// parameter names.
        /// </summary>
        public PublicUserLogin GetPublicUserLoginByUserIdSiteId(int userId, int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = (DbCommand)db.GetStoredProcCommand("publicUser_GetPublicUserLoginByUserIdSiteIdDetail");

            db.AddInParameter(command, "userId", System.Data.DbType.Int32, userId);
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);

            PublicUserLogin item = null;

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    item = new PublicUserLogin();
                    this.PopulateEntityFromReader(reader, item);
                }
            }

            return item;
        }

        /// <summary>
        /// Deletes a site's logins in one command and reports nothing back.
        /// </summary>
        public void DeletePublicUserLogins(int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_DeletePublicUserLoginBySiteIdList");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }

        public PublicUserLogin GetPublicUserLoginByPublicUserId(int publicUserId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicUser_GetPublicUserLoginByPublicUserIdDetail");

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, publicUserId);

            PublicUserLogin item = null;

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    item = new PublicUserLogin();
                    this.PopulateEntityFromReader(reader, item);
                }
            }

            return item;
        }

        /// <summary>
        /// Returns one page of a site's logins; startIndex and endIndex bound the page, and sortBy
        /// and sortOrder go to the procedure as plain strings for it to interpret.
        /// </summary>
        public PublicUserLoginCollection GetPublicUserLogins(int siteId, int startIndex, int endIndex, string sortBy, string sortOrder, string search)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminUser_GetPublicUserLoginBySiteIdStartIndexEndIndexListWithSorting");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(command, "startIndex", System.Data.DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", System.Data.DbType.Int32, endIndex);
            db.AddInParameter(command, "sortBy", System.Data.DbType.String, sortBy);
            db.AddInParameter(command, "sortOrder", System.Data.DbType.String, sortOrder);

            // A null or empty search leaves the parameter off the command entirely, so the
            // procedure runs with its own handling of a missing search.
            if (!string.IsNullOrEmpty(search))
            {
                db.AddInParameter(command, "search", System.Data.DbType.String, search);
            }

            // The value of this output parameter becomes TotalCount on the returned collection,
            // which also holds the rows of this page.
            db.AddOutParameter(command, "numberOfRows", System.Data.DbType.Int32, 4);

            var items = new PublicUserLoginCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var item = new PublicUserLogin();
                    this.PopulateEntityFromReader(reader, item);
                    items.Add(item);
                }
            }

            // Read after the using block because ADO.NET fills output parameters only once the
            // reader has been closed; a read inside the loop would not see the final value.
            items.TotalCount = (int?)db.GetParameterValue(command, "numberOfRows");

            return items;
        }

        /// <summary>
        /// Removes the login of one user in a single command, with no result returned.
        /// </summary>
        public void DeletePublicUserLoginByPublicUserId(int publicUserId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_DeletePublicUserLoginByPublicUserId");

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, publicUserId);

            db.ExecuteNonQuery(command);
        }
    }
}
