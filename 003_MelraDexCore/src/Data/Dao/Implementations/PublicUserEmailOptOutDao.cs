/*
 * Stores email opt-out records for public users, mapping the public user id, feedback text and
 * userfields text between PublicUserEmailOptOut entities and stored procedure columns and
 * parameters. BaseDao runs the single-record operations through the overridden procedure names,
 * and GetPublicUserEmailOptoutsForPublicUser reuses the same reader mapping to list every opt-out
 * row for one user.
 */
using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class PublicUserEmailOptOutDao : BaseDao<PublicUserEmailOptOut>, IPublicUserEmailOptOutDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "publicUser_AddPublicUserEmailOptOut"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicUser_GetPublicUserEmailOptOutDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "publicUser_UpdatePublicUserEmailOptOut"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminUser_DeletePublicUserEmailOptOut"; }
        }

        /// <summary>
        /// Insert and update share these parameter names, so both procedures must accept
        /// publicUserId, feedback and userfields.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PublicUserEmailOptOut entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, entity.PublicUserId);
            db.AddInParameter(command, "feedback", System.Data.DbType.String, entity.Feedback);
            db.AddInParameter(command, "userfields", System.Data.DbType.String, entity.UserFields);
        }

        /// <summary>
        /// The list method below also uses this mapping, so its procedure must return the same
        /// three column names.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PublicUserEmailOptOut entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.PublicUserId = reader.GetInt32("public_user_id");
            entity.Feedback = reader.GetString("feedback");
            entity.UserFields = reader.GetString("userfields");
        }

        /// <summary>
        /// publicUser_GetPublicUserEmailOptoutsForPublicUserList
        /// </summary>
        public PublicUserEmailOptOutCollection GetPublicUserEmailOptoutsForPublicUser(int publicUserId)
        {
            // Returns every opt-out row for the user, as an empty collection when there are none.
            // The reader is disposed by the using block even if mapping a row fails.
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicUser_GetPublicUserEmailOptoutsForPublicUserList");

            db.AddInParameter(command, "publicUserId", System.Data.DbType.Int32, publicUserId);

            var publicUserEmailOptoutCollection = new PublicUserEmailOptOutCollection();
            
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var publicUserEmailOptOut = new PublicUserEmailOptOut();
                    PopulateEntityFromReader(reader, publicUserEmailOptOut);

                    publicUserEmailOptoutCollection.Add(publicUserEmailOptOut);
                }
            }

            return publicUserEmailOptoutCollection;
        }
    }
}
