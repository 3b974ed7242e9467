/*
 * Reads and writes public user records per site through stored procedures, producing PublicUser
 * entities and PublicUserCollection lists. Single-record insert, load, update and delete run
 * through BaseDao with the procedure names overridden at the top. Every method that returns users
 * passes each row through PopulateEntityFromReader, so all those procedures must return site_id,
 * email and email_optout plus the base columns. Several paged queries also declare a totalCount
 * output parameter, read once the reader is disposed and stored on the returned collection. The
 * two campaign methods instead build SQL text with BulkEmailSegmentationQueryBuilder and run it
 * through a generic execute-with-count procedure.
 */
using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class PublicUserDao : BaseDao<PublicUser>, IPublicUserDao
    {
        /// <summary>
        /// Insert, select and update use publicUser procedures, while delete uses an adminUser
        /// procedure; each string must match the database name exactly.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "publicUser_AddPublicUser"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicUser_GetPublicUserDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "publicUser_UpdatePublicUser"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminUser_DeletePublicUser"; }
        }

        /// <summary>
        /// These three parameter names must match what both the insert and update procedures
        /// expect, since BaseDao uses this one method for both.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PublicUser entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "email", System.Data.DbType.String, entity.Email);
            db.AddInParameter(command, "emailOptout", System.Data.DbType.Boolean, entity.EmailOptOut);
        }

        /// <summary>
        /// Shared by every read method in this class, so any procedure added here must return these
        /// three columns under the same names.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PublicUser entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetInt32("site_id");
            entity.Email = reader.GetString("email");
            entity.EmailOptOut = reader.GetBoolean("email_optout");
        }

        /// <summary>
        /// Deletes all public users of one site in a single procedure call; nothing is loaded or
        /// checked first.
        /// </summary>
        public void DeletePublicUsers(int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_DeletePublicUserBySiteIdList");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Pages by start and end index; the procedure decides whether the bounds are inclusive. No
        /// total count is returned, so callers that need one must use a method below that declares
        /// the totalCount output.
        /// </summary>
        public PublicUserCollection GetPublicUsers(int siteId, int startIndex, int endIndex)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_GetPublicUserBySiteIdPageList");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(command, "startIndex", System.Data.DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", System.Data.DbType.Int32, endIndex);

            var publicUsers = new PublicUserCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var publicUser = new PublicUser();

                    PopulateEntityFromReader(reader, publicUser);

                    publicUsers.Add(publicUser);
                }
            }

            return publicUsers;
        }

        /// <summary>
        /// Returns null when no user matches the site and email. If the procedure returns several
        /// rows, only the first is mapped.
        /// </summary>
        public PublicUser GetPublicUser(int siteId, string email)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicUser_GetPublicUserBySiteIdEmailDetail");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(command, "email", System.Data.DbType.String, email);

            PublicUser publicUser = null;

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // An if rather than a loop, so later rows are ignored and the reader is closed by
                // the using block.
                if (reader.Read())
                {
                    publicUser = new PublicUser();

                    PopulateEntityFromReader(reader, publicUser);
                }
            }

            return publicUser;
        }

        /// <summary>
        /// Gets public users which were modified since param modifiedSince.
        /// </summary>
        public PublicUserCollection GetModifiedPublicUsers(int siteId, DateTime modifiedSince, int startIndex, int endIndex)
        {
            // Same page bounds as GetPublicUsers, filtered by a modification date that the
            // procedure compares; the rows come back mapped with no total count.
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_GetPublicUserBySiteIdModifiedDatePageList");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(command, "modifiedSince", System.Data.DbType.DateTime, modifiedSince);
            db.AddInParameter(command, "startIndex", System.Data.DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", System.Data.DbType.Int32, endIndex);

            var publicUsers = new PublicUserCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var publicUser = new PublicUser();

                    PopulateEntityFromReader(reader, publicUser);

                    publicUsers.Add(publicUser);
                }
            }

            return publicUsers;
        }

        /// <summary>
        /// Pages by size and index rather than start and end bounds. The returned collection
        /// carries the full match count in TotalCount, not just the number of rows on this page.
        /// </summary>
        public PublicUserCollection GetPublicUserByBulkEmailTypeIdSiteId(int bulkEmailTypeId, int siteId, int pageSize, int pageIndex)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_GetPublicUserByBulkEmailTypeIdSiteIdList");

            db.AddInParameter(command, "bulkEmailTypeId", System.Data.DbType.Int32, bulkEmailTypeId);
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(command, "pageSize", System.Data.DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", System.Data.DbType.Int32, pageIndex);
            // Declared as an output parameter so the procedure can report the overall count
            // alongside the page rows.
            db.AddOutParameter(command, "totalCount", System.Data.DbType.Int32, 0);

            var publicUsers = new PublicUserCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var publicUser = new PublicUser();

                    PopulateEntityFromReader(reader, publicUser);

                    publicUsers.Add(publicUser);
                }
            }

            // Read only after the using block, since the output parameter's value is not readable
            // while the reader is open.
            publicUsers.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return publicUsers;
        }
        /// <summary>
        /// adminUser_GetPublicUsersBySiteIdWithPagingList
        /// </summary>
        public PublicUserCollection GetPublicUsersWithPaging(int siteId, int startIndex, int endIndex, string email)
        {
            // Pages by start and end index with an email filter passed to the procedure as it is;
            // the total count of matches comes back through the output parameter.
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminUser_GetPublicUsersBySiteIdWithPagingList");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(command, "startIndex", System.Data.DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", System.Data.DbType.Int32, endIndex);
            db.AddInParameter(command, "email", System.Data.DbType.String, email);
            db.AddOutParameter(command, "totalCount", System.Data.DbType.Int32, 0);

            var publicUsers = new PublicUserCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var publicUser = new PublicUser();

                    PopulateEntityFromReader(reader, publicUser);

                    publicUsers.Add(publicUser);
                }
            }

            publicUsers.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return publicUsers;
        }

        /// <summary>
        /// OptOutPublicUser
        /// </summary>
        /// <param name="email"></param>
        public void OptOutPublicUser(string email)
        {
            // Opts out users by one email address in a single procedure call, with no check that
            // any user matches.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_OptOutPublicUserByEmailList");

            database.AddInParameter(command, "email", System.Data.DbType.String, email);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Passes the limit straight to the procedure, which decides which soft-bounced subscribers
        /// to unsubscribe; nothing is read back.
        /// </summary>
        public void UnsubscribeSoftBouncedSubscribers(int optoutLimit)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_UnsubscribeSoftBouncedSubscribersList");

            database.AddInParameter(command, "optoutLimit", System.Data.DbType.Int32, optoutLimit);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// OptOutPublicUsers
        /// </summary>
        /// <param name="emails"></param>
        public void OptOutPublicUsers(string emails)
        {
            // Takes all addresses as one string parameter; splitting it is left to the procedure.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_OptOutPublicUsersList");

            database.AddInParameter(command, "emails", System.Data.DbType.String, emails);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Pages by size and index and limits results to a span of days counted by the procedure,
        /// returning the overall match count in TotalCount.
        /// </summary>
        public PublicUserCollection GetPublicUserForDateRangeBySiteIdPageSizePageIndex(int siteId, int pageSize, int pageIndex, int numberOfDays)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_GetPublicUserForDateRangeBySiteIdPageSizePageIndexList");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "pageSize", System.Data.DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", System.Data.DbType.Int32, pageIndex);
            database.AddInParameter(command, "numberOfDays", System.Data.DbType.Int32, numberOfDays);
            database.AddOutParameter(command, "totalCount", System.Data.DbType.Int32, 0);

            var publicUsers = new PublicUserCollection();

            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var publicUser = new PublicUser();

                    PopulateEntityFromReader(reader, publicUser);

                    publicUsers.Add(publicUser);
                }
            }

            publicUsers.TotalCount = (int)database.GetParameterValue(command, "totalCount");

            return publicUsers;
        }

        /// <summary>
        /// Builds the recipient query text from the segment information and page bounds, then runs
        /// it through a procedure that executes arbitrary SQL and reports a total count. The last
        /// builder argument is false here and true in the count-only method below.
        /// </summary>
        public PublicUserCollection GetCampaignRecipientsForExcelDownload(CampaignSegmentInformation campaignSegmentInformation, int startIndex, int endIndex)
        {
            var bulkEmailSegmentationQueryBuilder = new BulkEmailSegmentationQueryBuilder();

            var query = bulkEmailSegmentationQueryBuilder.GenerateCampaignRecipientsExcelDownloadQuery(campaignSegmentInformation, startIndex, endIndex, false);

            var database = DatabaseFactory.CreateDatabase();
            // A generic execute procedure, so the result columns depend on the generated query;
            // they must still match what PopulateEntityFromReader reads.
            var command = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");

            database.AddInParameter(command, "query", System.Data.DbType.String, query);
            database.AddOutParameter(command, "totalCount", System.Data.DbType.Int32, 4);

            var publicUsers = new PublicUserCollection();

            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var publicUser = new PublicUser();

                    PopulateEntityFromReader(reader, publicUser);

                    publicUsers.Add(publicUser);
                }
            }

            // Read after the reader is disposed, as the output value becomes available only once
            // the reader is closed.
            publicUsers.TotalCount = (int)database.GetParameterValue(command, "totalCount");

            return publicUsers;
        }


        /// <summary>
        /// Runs the same builder with its last argument set to true and keeps only the totalCount
        /// output, dropping any rows the query returns.
        /// </summary>
        public int GetCampaingRecepientsCountForExcelDownload(CampaignSegmentInformation campaignSegmentInformation, int startIndex, int endIndex)
        {
            var bulkEmailSegmentationQueryBuilder = new BulkEmailSegmentationQueryBuilder();

            var query = bulkEmailSegmentationQueryBuilder.GenerateCampaignRecipientsExcelDownloadQuery(campaignSegmentInformation, startIndex, endIndex, true);

            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");

            database.AddInParameter(command, "query", System.Data.DbType.String, query);
            database.AddOutParameter(command, "totalCount", System.Data.DbType.Int32, 4);
            // The reader is opened and disposed at once so the command runs and the output
            // parameter gets its value; no rows are read.
            using (database.ExecuteReader(command))
            {
            }
            return (int)database.GetParameterValue(command, "totalCount");

        }

        /// <summary>
        /// GetPublicUsersByEmail
        /// </summary>
        /// <param name="email"></param>
        public PublicUserCollection GetPublicUsersByEmail(string email)
        {
            // Returns every user with this email across all sites, as an empty collection when
            // none match.
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminUser_GetPublicUsersByEmailList");

            database.AddInParameter(command, "email", System.Data.DbType.String, email);

            var publicUsers = new PublicUserCollection();

            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var publicUser = new PublicUser();

                    PopulateEntityFromReader(reader, publicUser);

                    publicUsers.Add(publicUser);
                }
            }

            return publicUsers;
        }
    }
}
