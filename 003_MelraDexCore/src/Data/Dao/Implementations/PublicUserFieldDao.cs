/*
 * Maps user field values between the database and PublicUserField entities through stored
 * procedures, and keeps no state between calls. The four name overrides and the two mapping
 * overrides feed the inherited BaseDao operations. The public methods build their own commands:
 * each opens the configured default Database, adds named input parameters, executes, and sends
 * every returned row through PopulateEntityFromReader. Lookups return the first row or null, lists
 * return a collection that is empty when nothing matches, and the batch lookup groups rows by user
 * id; deletes run as separate commands with no shared transaction.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;

    using Microsoft.Practices.EnterpriseLibrary.Data;

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;

    public sealed class PublicUserFieldDao : BaseDao<PublicUserField>, IPublicUserFieldDao
    {
        protected override String InsertStoredProcedureName
        {
            get
            {
                return "adminUser_AddPublicUserField";
            }
        }

        protected override String SelectStoredProcedureName
        {
            get
            {
                return "publicUser_GetPublicUserFieldDetail";
            }
        }

        protected override String UpdateStoredProcedureName
        {
            get
            {
                return "adminUser_UpdatePublicUserField";
            }
        }

        protected override String DeleteStoredProcedureName
        {
            get
            {
                return "adminUser_DeletePublicUserField";
            }
        }

        /// <summary>
        /// Calls the base first so its parameters are added before the four field columns; the
        /// parameter names must match those the insert and update procedures declare.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PublicUserField entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, entity.PublicUserId);
            db.AddInParameter(command, "fieldId", System.Data.DbType.Int32, entity.FieldId);
            db.AddInParameter(command, "fieldValue", System.Data.DbType.String, entity.FieldValue);
            db.AddInParameter(command, "isFieldOption", System.Data.DbType.Int32, entity.IsFieldOption);
        }

        /// <summary>
        /// Every reader loop in this class uses this mapper, so each procedure whose rows pass
        /// through here must return public_user_id, field_id, field_value and is_field_option
        /// columns.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PublicUserField entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.PublicUserId = reader.GetInt32("public_user_id");
            entity.FieldId = reader.GetInt32("field_id");
            entity.FieldValue = reader.GetString("field_value");
            entity.IsFieldOption = reader.GetBoolean("is_field_option");
        }

        /// <summary>
        /// Reads only the first row; if the procedure returns none, item stays null and null is
        /// returned, so callers must check for it.
        /// </summary>
        public PublicUserField GetPublicUserField(int publicUserId, int fieldId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicUser_GetPublicUserFieldByPublicUserIdFieldIdDetail");

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, publicUserId);
            db.AddInParameter(command, "fieldId", System.Data.DbType.Int32, fieldId);

            PublicUserField item = null;

            // The using block disposes the reader, and with it the open result, even when mapping
            // a row throws.
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    item = new PublicUserField();
                    this.PopulateEntityFromReader(reader, item);
                }
            }

            return item;
        }

        /// <summary>
        /// Each row becomes a new entity appended in the order the procedure returns them; no rows
        /// give an empty collection, never null.
        /// </summary>
        public PublicUserFieldCollection GetPublicUserFields(Int32 publicUserId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicUser_GetPublicUserFieldByPublicUserIdList");

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, publicUserId);

            var items = new PublicUserFieldCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var item = new PublicUserField();
                    this.PopulateEntityFromReader(reader, item);
                    items.Add(item);
                }
            }

            return items;
        }

        /// <summary>
        /// Removes rows by site rather than by user, in one command; the affected row count from
        /// ExecuteNonQuery is discarded, so callers cannot tell how many rows went.
        /// </summary>
        public void DeletePublicUserFields(Int32 siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicUser_DeletePublicUserFieldBySiteIdList");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }

        public void DeletePublicUserFieldByPublicUserId(Int32 publicUserId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_DeletePublicUserFieldByPublicUserIdList");

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, publicUserId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// The ids travel as one string parameter whose format is left to the stored procedure;
        /// this method passes it unchanged.
        /// </summary>
        public Dictionary<Int32, PublicUserFieldCollection> GetPublicUserFieldsOfUsers(String publicUserIds)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_GetPublicUserFieldsOfUsers");

            db.AddInParameter(command, "publicUserIds", System.Data.DbType.String, publicUserIds);

            var items = new Dictionary<Int32, PublicUserFieldCollection>();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var item = new PublicUserField();
                    this.PopulateEntityFromReader(reader, item);

                    // Creates a user's collection on that user's first row, so rows with user ids
                    // 5, 5, 9 yield {5: two items, 9: one item}; users with no rows get no key at
                    // all, not an empty collection.
                    if (!items.ContainsKey(item.PublicUserId))
                    {
                        items.Add(item.PublicUserId, new PublicUserFieldCollection());
                    }

                    items[item.PublicUserId].Add(item);
                }
            }

            return items;
        }
    }
}
