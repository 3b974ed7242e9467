/*
 * Reads and writes SearchGroup rows through stored procedures. The procedure names and the two
 * population overrides are what the base class receives for single-entity work. Every list query
 * gets a Database from DatabaseFactory, binds its inputs, and turns each reader row into a new
 * SearchGroup through PopulateEntityFromReader, so the column mapping lives in one method. Queries
 * that declare a totalCount output copy it into the collection's TotalCount after the reader is
 * disposed. The two deletes and the status update run ExecuteNonQuery and return nothing to the
 * caller.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Caching;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Registers CachingInterceptor for this type through the project's Interceptor attribute.
    /// </summary>
    [Interceptor(typeof (CachingInterceptor))]
    public sealed class SearchGroupDao : BaseDao<SearchGroup>, ISearchGroupDao
    {
        #region Stored Procedure Names

        protected override string InsertStoredProcedureName
        {
            get { return "adminSearchCategory_AddSearchGroup"; }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicSearchCategory_GetSearchGroupDetail";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminSearchCategory_UpdateSearchGroup"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminSearchCategory_DeleteSearchGroup"; }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The base class populates its part of the entity first, then each column is read by name.
        /// Any query whose results pass through here must return every column listed.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, SearchGroup entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetInt32("site_id");
            // This is the only column read with a nullable getter, matching the Int32? that
            // GetSearchGroupsBySiteIdWithPaging also accepts for a group id.
            entity.ParentSearchGroupId = reader.GetNullableInt32("parent_search_group_id");
            entity.Name = reader.GetString("name");
            entity.Description = reader.GetString("description");
            entity.AddOptionsAutomatically = reader.GetBoolean("add_options_automatically");
            entity.PrefixText = reader.GetString("prefix_text");
            entity.SuffixText = reader.GetString("suffix_text");
            entity.SearchEnabled = reader.GetBoolean("search_enabled");
            entity.Locked = reader.GetBoolean("locked");
        }

        /// <summary>
        /// The parameter names here are bound by name in the stored procedures, so renaming one
        /// here needs the same change in the database. They are added after whatever the base class
        /// adds.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, SearchGroup entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            // ParentSearchGroupId goes in with the same Int32 type as the other ids, even when it
            // holds no value.
            db.AddInParameter(command, "parentSearchGroupId", DbType.Int32, entity.ParentSearchGroupId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
            db.AddInParameter(command, "addOptionsAutomatically", DbType.Boolean, entity.AddOptionsAutomatically);
            db.AddInParameter(command, "prefixText", DbType.String, entity.PrefixText);
            db.AddInParameter(command, "suffixText", DbType.String, entity.SuffixText);
            db.AddInParameter(command, "searchEnabled", DbType.Boolean, entity.SearchEnabled);
            db.AddInParameter(command, "locked", DbType.Boolean, entity.Locked);
        }

        #endregion

        #region ISearchGroupDao Members

        /// <summary>
        /// A row count comes back both as the rows read and as the totalCount output parameter, and
        /// only the output value is stored in TotalCount.
        /// </summary>
        public SearchGroupCollection GetSearchGroupsBySiteId(Int32 siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicSearchCategory_GetSearchGroupsBySiteIdList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // The output parameter is only declared here. Its value is not read until the reader
            // loop has finished.
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            SearchGroupCollection entities = new SearchGroupCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchGroup entity = new SearchGroup();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }

            // ADO.NET fills output parameters only once the data reader is closed, which is why
            // this read follows the using block. If the procedure leaves totalCount as DBNull, the
            // int cast throws.
            entities.TotalCount = (int) db.GetParameterValue(command, "totalCount");

            return entities;
        }

        /// <summary>
        /// startIndex and endIndex go to the procedure unchanged, so which rows form a page is
        /// decided there. entities.Count holds only the rows returned, while TotalCount holds
        /// whatever the procedure writes to totalCount.
        /// </summary>
        public SearchGroupCollection GetSearchGroupsBySiteIdWithPaging(Int32 siteId, Int32? searchGroupId, string searchText, Int32 startIndex, Int32 endIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicSearchCategory_GetSearchGroupsBySiteIdWithPagingList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // The procedure parameter is named groupId, not searchGroupId. A null searchGroupId is
            // bound as an Int32 parameter with no value.
            db.AddInParameter(command, "groupId", DbType.Int32, searchGroupId);
            db.AddInParameter(command, "searchText", DbType.String, searchText);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            SearchGroupCollection entities = new SearchGroupCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchGroup entity = new SearchGroup();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }

            entities.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return entities;
        }

        /// <summary>
        /// Follows the same read, fill and then totalCount pattern as GetSearchGroupsBySiteId, but
        /// filters on the parent group id.
        /// </summary>
        public SearchGroupCollection GetSearchGroupsByParentSearchGroupId(int parentGroupId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicSearchCategory_GetSearchGroupsByParentGroupIdList");

            db.AddInParameter(command, "parentGroupId", DbType.Int32, parentGroupId);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            SearchGroupCollection entities = new SearchGroupCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchGroup entity = new SearchGroup();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }

            entities.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return entities;
        }

        /// <summary>
        /// The rows affected that ExecuteNonQuery returns are discarded, so callers cannot tell
        /// whether any group matched parentGroupId.
        /// </summary>
        public void DeleteSearchGroupsByParentSearchGroupId(int parentGroupId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSearchCategory_DeleteSearchGroupsByParentGroupId");

            db.AddInParameter(command, "parentGroupId", DbType.Int32, parentGroupId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Like the parent-id delete, this removes by site id in one procedure call and reports no
        /// count.
        /// </summary>
        public void DeleteSearchGroupsBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSearchCategory_DeleteSearchGroupsBySiteId");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// No totalCount output is declared here, so TotalCount is never assigned and keeps the
        /// collection's default.
        /// </summary>
        public SearchGroupCollection GetSearchGroupsByCategoryId(Int32 categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicSearchCategory_GetSearchGroupsByCategoryId");

            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            SearchGroupCollection entities = new SearchGroupCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchGroup entity = new SearchGroup();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }

            return entities;
        }

        /// <summary>
        /// The ids are flattened into one string for a String parameter. For example, {3, 7, 12} is
        /// sent as "3, 7, 12", with a comma and a space between items, and the procedure must split
        /// that text itself.
        /// </summary>
        public SearchGroupCollection GetSearchGroupsByCategoryIdList(int[] categoryIdList)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSearchCategory_GetSearchGroupsByCategoryIdList");

            db.AddInParameter(command, "categoryIdList", DbType.String, string.Join(", ", categoryIdList));

            SearchGroupCollection entities = new SearchGroupCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchGroup entity = new SearchGroup();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }

            return entities;
        }

        /// <summary>
        /// The ContentType enum is sent as its integer value, together with the content id, to a
        /// procedure outside the search-category set used elsewhere in this class.
        /// </summary>
        public SearchGroupCollection GetProductSearchGroupsByContentTypeContentIds(
            ContentType contentType, int contentId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductSearchGroupsByContentTypeContentId");

            // Reordering or renumbering ContentType members changes the integer the procedure
            // receives.
            db.AddInParameter(command, "contentType", DbType.Int32, (int)contentType);
            db.AddInParameter(command, "contentId", DbType.Int32, contentId);

            var entities = new SearchGroupCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new SearchGroup();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }

            return entities;
        }


        /// <summary>
        /// Unlike GetSearchGroupsByCategoryIdList, the caller builds the id string. It is passed on
        /// as given, so its format must be one the procedure accepts.
        /// </summary>
        public SearchGroupCollection GetSearchGroupsByIdList(string ids)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicSearchCategory_GetSearchGroupsBySearchGroupIdList");

            db.AddInParameter(command, "searchGroupIds", DbType.String, ids);

            SearchGroupCollection entities = new SearchGroupCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchGroup entity = new SearchGroup();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }

            return entities;
        }

        #region Napoleon related queries
        /// <summary>
        /// limit is passed straight to the procedure. The rows that come back are whatever it
        /// reports as modified, mapped like every other query here.
        /// </summary>
        public SearchGroupCollection GetUpdatedSearchGroups(int limit)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSearchGroups_GetModifiedSearchGroups");

            db.AddInParameter(command, "limit", DbType.Int32, limit);

            SearchGroupCollection entities = new SearchGroupCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchGroup entity = new SearchGroup();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }

        /// <summary>
        /// Takes group ids as one caller-built string, like GetSearchGroupsByIdList, and sends
        /// modifiedStatus under the procedure's contentModified parameter name.
        /// </summary>
        public void UpdateModifiedStatusOfSearchGroups(string searchGroupIds, bool modifiedStatus)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSearchGroups_UpdateSearchGroupModifiedStatus");
            db.AddInParameter(command, "searchGroupIds", DbType.String, searchGroupIds);
            db.AddInParameter(command, "contentModified", DbType.Boolean, modifiedStatus);

            db.ExecuteNonQuery(command);
        }

        #endregion Napoleon related queries

        #endregion
    }
}
