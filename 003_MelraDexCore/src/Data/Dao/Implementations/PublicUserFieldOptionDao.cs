/*
 * Maps the options chosen for a user field between the database and PublicUserFieldOption
 * entities, each entity linking one user-field id to one field-option id. The name and mapping
 * overrides serve the inherited BaseDao operations. The public methods each create a command
 * against the configured default Database, run it, and pass every row through
 * PopulateEntityFromReader. Reads return a collection, possibly empty, or a dictionary keyed by
 * user-field id, and the three public delete methods remove options by user field, by site or by
 * user in single commands.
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

    public sealed class PublicUserFieldOptionDao : BaseDao<PublicUserFieldOption>, IPublicUserFieldOptionDao
    {
        protected override String InsertStoredProcedureName
        {
            get
            {
                return "adminLead_AddPublicUserFieldOption";
            }
        }

        protected override String SelectStoredProcedureName
        {
            get
            {
                return "publicLead_GetPublicUserFieldOptionDetail";
            }
        }

        protected override String UpdateStoredProcedureName
        {
            get
            {
                return "adminLead_UpdatePublicUserFieldOption";
            }
        }

        protected override String DeleteStoredProcedureName
        {
            get
            {
                return "adminLead_DeletePublicUserFieldOption";
            }
        }

        /// <summary>
        /// Both reader loops below use this mapper, so their procedures must return
        /// public_user_field_id and field_option_id columns along with whatever the base mapping
        /// reads.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PublicUserFieldOption entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.PublicUserFieldId = reader.GetInt32("public_user_field_id");
            entity.FieldOptionId = reader.GetInt32("field_option_id");
        }

        /// <summary>
        /// Base parameters are added first; publicUserFieldId and fieldOptionId must match the
        /// names the insert and update procedures declare.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PublicUserFieldOption entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "publicUserFieldId", System.Data.DbType.Int32, entity.PublicUserFieldId);
            db.AddInParameter(command, "fieldOptionId", System.Data.DbType.Int32, entity.FieldOptionId);
        }

        /// <summary>
        /// Clears all options recorded for one user field in one command; the affected row count is
        /// discarded, so an id with no options is not reported.
        /// </summary>
        public void DeletePublicUserFieldOption(Int32 publicUserFieldId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_DeletePublicUserFieldOptionByPublicUserFieldIdList");

            db.AddInParameter(command, "publicUserFieldId", System.Data.DbType.Int32, publicUserFieldId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Rows are appended in the order the procedure returns them; an id with no options yields
        /// an empty collection rather than null.
        /// </summary>
        public PublicUserFieldOptionCollection GetPublicUserFieldOptions(Int32 publicUserFieldId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicUser_GetPublicUserFieldOptionByPublicUserFieldIdList");

            db.AddInParameter(command, "publicUserFieldId", System.Data.DbType.Int32, publicUserFieldId);

            var items = new PublicUserFieldOptionCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var item = new PublicUserFieldOption();
                    this.PopulateEntityFromReader(reader, item);
                    items.Add(item);
                }
            }

            return items;
        }

        public void DeletePublicUserFieldOptions(Int32 siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_DeletePublicUserFieldOptionBySiteIdList");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }

        public void DeletePublicUserFieldOptionsByPublicUserId(Int32 publicUserId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_DeletePublicUserFieldOptionByPublicUserIdList");

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, publicUserId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Groups options by the user-field id read from each row, creating a collection on the
        /// first row for that id; for example, rows for fields 3, 7, 3 give {3: two options, 7:
        /// one}. Ids sent in publicUserFieldIds that return no rows are absent from the result, so
        /// callers should use TryGetValue or ContainsKey.
        /// </summary>
        public Dictionary<Int32, PublicUserFieldOptionCollection> GetPublicUserFieldOptionsOfUserFields(String publicUserFieldIds)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_GetPublicUserFieldOptionsOfUserFields");

            db.AddInParameter(command, "publicUserFieldIds", System.Data.DbType.String, publicUserFieldIds);

            var items = new Dictionary<Int32, PublicUserFieldOptionCollection>();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var item = new PublicUserFieldOption();
                    this.PopulateEntityFromReader(reader, item);

                    if (!items.ContainsKey(item.PublicUserFieldId))
                    {
                        items.Add(item.PublicUserFieldId, new PublicUserFieldOptionCollection());
                    }

                    items[item.PublicUserFieldId].Add(item);
                }
            }

            return items;
        }
    }
}
