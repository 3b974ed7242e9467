/*
 * Stores and reads each public user's nickname through stored procedures, mapping rows to
 * PublicUserNickname entities that pair a user id with a nickname. The name and mapping overrides
 * feed the inherited BaseDao operations. The public methods each create a command against the
 * configured default Database and map rows through PopulateEntityFromReader. Lookups by user id or
 * by nickname return the first matching row or null, the batch lookup returns a dictionary with
 * one nickname per user id, and the deletes remove nicknames by site or by user.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    using Microsoft.Practices.EnterpriseLibrary.Data;

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;

    public sealed class PublicUserNicknameDao : BaseDao<PublicUserNickname>, IPublicUserNicknameDao
    {
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "publicUser_AddPublicUserNickName";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicUser_GetPublicUserNickNameDetail";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminUser_UpdatePublicUserNickName";
            }
        }

        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminUser_DeletePublicUserNickName";
            }
        }

        /// <summary>
        /// Base parameters are added first; the nickname goes out as nickName while the reader
        /// reads a nickname column, so the parameter name and the column name differ in case.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PublicUserNickname entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "publicUserId", DbType.Int32, entity.PublicUserId);
            db.AddInParameter(command, "nickName", DbType.String, entity.Nickname);
        }

        /// <summary>
        /// All three readers below use this mapper, so each of their procedures must return
        /// public_user_id and nickname columns.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PublicUserNickname entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.PublicUserId = reader.GetInt32("public_user_id");
            entity.Nickname = reader.GetString("nickname");
        }

        public PublicUserNickname GetPublicUserNickname(Int32 publicUserId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicUser_GetPublicUserNickNameByPublicUserIdDetail");

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, publicUserId);

            PublicUserNickname item = null;

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    item = new PublicUserNickname();
                    this.PopulateEntityFromReader(reader, item);
                }
            }

            return item;
        }

        /// <summary>
        /// Overload that looks up by the nickname text instead of the user id; it returns the first
        /// matching row or null.
        /// </summary>
        public PublicUserNickname GetPublicUserNickname(String nickname)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicUser_GetPublicUserNickNameByNickName");

            db.AddInParameter(command, "nickName", System.Data.DbType.String, nickname);

            PublicUserNickname item = null;

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    item = new PublicUserNickname();
                    this.PopulateEntityFromReader(reader, item);
                }
            }

            return item;
        }

        /// <summary>
        /// Deletes a site's nicknames in one command; the per-user variant below does the same for
        /// a single user.
        /// </summary>
        public void DeletePublicUserNicknames(Int32 siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_DeletePublicUserNicknameBySiteIdList");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }

        public void DeletePublicUserNicknamesByPublicUserId(Int32 publicUserId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_DeletePublicUserNicknameByPublicUserId");

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, publicUserId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// The id list goes to the procedure as one unchanged string; ids without a nickname row
        /// are simply missing from the dictionary.
        /// </summary>
        public Dictionary<Int32, PublicUserNickname> GetPublicUserNicknames(String publicUserIds)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicUser_GetPublicUserNicknamesByUserIds");

            db.AddInParameter(command, "publicUserIds", System.Data.DbType.String, publicUserIds);

            var items = new Dictionary<Int32, PublicUserNickname>();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var item = new PublicUserNickname();
                    this.PopulateEntityFromReader(reader, item);
                    // Dictionary.Add throws ArgumentException if two rows share a PublicUserId, so
                    // this relies on the procedure returning at most one nickname per user; rows
                    // for users 4 and 8 give {4: nickname, 8: nickname}.
                    items.Add(item.PublicUserId, item);
                }
            }

            return items;
        }
    }
}
