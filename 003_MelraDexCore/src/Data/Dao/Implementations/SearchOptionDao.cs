/*
 * Reads and writes search options by calling database stored procedures through the Enterprise
 * Library data block. Nearly every method follows the same path: it creates the default Database,
 * builds a stored-procedure command, adds input parameters and sometimes a totalCount output
 * parameter, and runs it. The raw reader is wrapped in a NullableDataReader, and each row becomes
 * a SearchOption through PopulateEntityFromReader, the same override that BaseDao<SearchOption>
 * receives. The class declares no fields, and every method opens its own Database and command, so
 * calls can come in any order. A few methods instead send query text built by
 * GuidedBrowseQueryBuilder to a generic execute procedure and map their own columns; others return
 * dictionaries grouped by product or article id, a single entity, a list of strings, or a scalar.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Dto;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Marked with the Interceptor attribute naming CachingInterceptor. The class fits into
    /// BaseDao&lt;SearchOption&gt; by giving it four procedure names and two mapping overrides. It
    /// implements the ISearchOptionDao list, lookup, update and delete methods with direct
    /// stored-procedure calls. Because the class is sealed, no subclass can replace these
    /// overrides.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class SearchOptionDao : BaseDao<SearchOption>, ISearchOptionDao
    {
        #region [ BaseDao Implementations ]

        /// <summary>
        /// The four procedure names below reach BaseDao&lt;SearchOption&gt; only through these
        /// overrides. Renaming a procedure in the database means changing the matching string here,
        /// and nothing else in this class checks that the name exists.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminSearchCategory_AddSearchOption"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicSearchCategory_GetSearchOptionDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminSearchCategory_UpdateSearchOption"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminSearchCategory_DeleteSearchOption"; }
        }

        /// <summary>
        /// Maps one reader row onto an existing entity. Every list method in this class sends its
        /// rows through here, so every procedure they call must return search_group_id, name and
        /// sort_order, plus whatever columns the base mapping reads.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, SearchOption entity)
        {
            // The base call fills the fields that BaseDao<SearchOption> maps. The three lines
            // after it add only the fields specific to a search option.
            base.PopulateEntityFromReader(reader, entity);

            // Columns are looked up by name, so their position in a result set doesn't matter.
            // Renaming one in a procedure, however, affects every method that maps rows here.
            entity.SearchGroupId = reader.GetInt32("search_group_id");
            entity.Name = reader.GetString("name");
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        /// <summary>
        /// Adds the entity's values as named command parameters. The base adds its own parameters
        /// first, then these three are appended, and their names must match the procedures'
        /// parameter names.
        /// </summary>
        protected override void PopulateParametersFromEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbCommand command, SearchOption entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            // Parameter names here have no @ prefix. The Enterprise Library database class is left
            // to turn them into the provider's parameter form.
            db.AddInParameter(command, "searchGroupId", DbType.Int32, entity.SearchGroupId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
        }

        #endregion [ BaseDao Implementations ]

        #region [ ISearchOptionDao Members ]

        /// <summary>
        /// Returns every option of one search group, plus the total the procedure reports through
        /// its totalCount output parameter. A group with no options yields an empty collection,
        /// never null.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsBySearchGroupId(int groupId)
        {
            // CreateDatabase with no name returns the default database set in the application's
            // data configuration, so every method in this class talks to that same database.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsByGroupIdList");
            database.AddInParameter(command, "groupId", DbType.Int32, groupId);
            // The trailing 0 is the size argument of AddOutParameter. The value is filled in by
            // the procedure and read back only after the reader is closed.
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            SearchOptionCollection result = new SearchOptionCollection();
            // The using block disposes the reader even when mapping a row throws, so a failed
            // mapping does not leave it open.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    // A new SearchOption is created for each row so that no two items in the
                    // collection share one object.
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }
            // Output parameter values are generally only available once the reader has been
            // closed. That is why this read comes after the using block and not inside it; moved
            // earlier, it could return no value.
            result.TotalCount = (int?)database.GetParameterValue(command, "totalCount");

            return result;
        }

        /// <summary>
        /// Same row mapping as the group lookup, narrowed by vendor ids. Those ids travel as one
        /// string, so how they are separated is up to the procedure. No totalCount is requested, so
        /// this method never sets TotalCount on the result.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsBySearchGroupIdVendorIds(int groupId, string vendorIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsByGroupIdVendorIdsList");
            database.AddInParameter(command, "groupId", DbType.Int32, groupId);
            database.AddInParameter(command, "vendorIds", DbType.String, vendorIds);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }
            return result;
        }

        /// <summary>
        /// Same pattern as the group lookup, but keyed by a guided-browse search group id and
        /// calling its own procedure. It also returns the procedure's totalCount.
        /// </summary>
        public SearchOptionCollection GetGuidedBrowseSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetGuidedBrowseSearchOptionsByGuidedBrowseSearchGroupIdList");
            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }
            result.TotalCount = (int?)database.GetParameterValue(command, "totalCount");

            return result;
        }

        /// <summary>
        /// Returns the options of a group that the procedure links to products in a category, plus
        /// totalCount. Parameters are added by name, so their order here need not follow the method
        /// signature.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsWithAssociatedProducts(int categoryId, int groupId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsWithAssociatedProductsList");
            database.AddInParameter(command, "groupId", DbType.Int32, groupId);
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }
            result.TotalCount = (int?)database.GetParameterValue(command, "totalCount");

            return result;
        }

        /// <summary>
        /// Paged, text-filtered lookup within one group. startIndex and endIndex are passed
        /// unchanged; which rows they select is decided by the procedure. TotalCount carries the
        /// procedure's separate count, so a caller can size its pager even though the collection
        /// holds only one page.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsBySearchGroupIdWithPaging(int groupId, string searchText,
            int startIndex, int endIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsByGroupIdWithPagingList");
            database.AddInParameter(command, "groupId", DbType.Int32, groupId);
            database.AddInParameter(command, "searchText", DbType.String, searchText);
            database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            // The output parameter must be added before execution, or the procedure has nowhere to
            // put its count.
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }
            result.TotalCount = (int?)database.GetParameterValue(command, "totalCount");

            return result;
        }

        /// <summary>
        /// Same paging shape as the group version, but scoped to a site id instead of a search
        /// group.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsBySiteIdWithPaging(int siteId, string searchText,
            int startIndex, int endIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsBySiteIdWithPagingList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "searchText", DbType.String, searchText);
            database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }
            result.TotalCount = (int?)database.GetParameterValue(command, "totalCount");

            return result;
        }

        /// <summary>
        /// Lists the child options of one parent option and reads back the procedure's totalCount
        /// after the reader closes.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsByParentOptionId(int parentOptionId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsByParentOptionIdList");
            database.AddInParameter(command, "parentOptionId", DbType.Int32, parentOptionId);
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }
            result.TotalCount = (int?)database.GetParameterValue(command, "totalCount");

            return result;
        }

        /// <summary>
        /// Sends a list of parent option ids as a single string, together with a search group id.
        /// It returns whatever child options the procedure finds in common. No count is requested,
        /// so TotalCount stays unset.
        /// </summary>
        public SearchOptionCollection GetCommonChildOptionsByParentOptionIdSearchGroupIdList(string parentOptionIdList, int searchGroupId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetCommonChildOptionsByParentOptionIdList");
            database.AddInParameter(command, "parentOptionIds", DbType.String, parentOptionIdList);
            database.AddInParameter(command, "searchGroupId", DbType.Int32, searchGroupId);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Same as the method above, but filtered by a category search group id and calling a
        /// different procedure.
        /// </summary>
        public SearchOptionCollection GetCommonChildOptionsByParentOptionIdCategorySearchGroupIdList(string parentOptionIdList, int categorySearchGroupId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetCommonChildOptionsByParentOptionIdAndCategorySearchGroupIdList");
            database.AddInParameter(command, "parentOptionIds", DbType.String, parentOptionIdList);
            database.AddInParameter(command, "categorySearchGroupId", DbType.Int32, categorySearchGroupId);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Groups the options returned for many products by product id. For example, rows (5, A),
        /// (5, B), (7, C) give {5: [A, B], 7: [C]}. An empty result gives an empty dictionary, and
        /// products with no rows get no key at all.
        /// </summary>
        public Dictionary<int, SearchOptionCollection> GetSearchOptionsByProductIds(string productIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsByProductIdsList");
            database.AddInParameter(command, "productIds", DbType.String, productIds);

            Dictionary<int, SearchOptionCollection> result = new Dictionary<int, SearchOptionCollection>();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    // product_id is read separately because it is not part of SearchOption. It is
                    // used only as the dictionary key.
                    int productId = reader.GetInt32("product_id");

                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);

                    // The first row for a product creates its collection. Later rows for the same
                    // product are appended in the order the reader returns them.
                    if (result.ContainsKey(productId))
                    {
                        result[productId].Add(searchOption);
                    }
                    else
                    {
                        result[productId] = new SearchOptionCollection();
                        result[productId].Add(searchOption);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same grouping as GetSearchOptionsByProductIds, but calling the procedure that returns
        /// only search-enabled options.
        /// </summary>
        public Dictionary<int, SearchOptionCollection> GetSearchEnabledOptionsByProductIds(string productIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchEnabledOptionsByProductIdsList");
            database.AddInParameter(command, "productIds", DbType.String, productIds);

            Dictionary<int, SearchOptionCollection> result = new Dictionary<int, SearchOptionCollection>();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    int productId = reader.GetInt32("product_id");

                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);

                    if (result.ContainsKey(productId))
                    {
                        result[productId].Add(searchOption);
                    }
                    else
                    {
                        result[productId] = new SearchOptionCollection();
                        result[productId].Add(searchOption);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Groups search-enabled options by article id, the same way the product methods group by
        /// product id.
        /// </summary>
        public Dictionary<int, SearchOptionCollection> GetSearchEnabledOptionsOfArticles(string articleIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchEnabledOptionsByArticleIdsList");
            database.AddInParameter(command, "articleIds", DbType.String, articleIds);
            // The two ContentType values go in as Int32 parameters. Their numeric values must
            // therefore match what the procedure compares against, or no rows will match.
            database.AddInParameter(command, "associatedContentType", DbType.Int32, ContentType.SearchOption);
            database.AddInParameter(command, "contentType", DbType.Int32, ContentType.Article);

            Dictionary<int, SearchOptionCollection> result = new Dictionary<int, SearchOptionCollection>();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    // article_id is the grouping key and is not stored on the entity.
                    int articleId = reader.GetInt32("article_id");

                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);

                    if (result.ContainsKey(articleId))
                    {
                        result[articleId].Add(searchOption);
                    }
                    else
                    {
                        result[articleId] = new SearchOptionCollection();
                        result[articleId].Add(searchOption);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fetches boundary options for a category and search group. The result size, index
        /// selection, selected option and show-in-matrix flag are all passed through unchanged. No
        /// totalCount is requested.
        /// </summary>
        public SearchOptionCollection GetBoundarySearchOptions(int categoryId, int searchGroupId,
            int numberOfResults, string mainIndexSelection, int selectedSearchOptionId, bool considerShowInMatrixSetting)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetBoundarySearchOptionsList");
            database.AddInParameter(command, "searchGroupId", DbType.Int32, searchGroupId);
            database.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);
            database.AddInParameter(command, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "selectedSearchOptionId", DbType.Int32, selectedSearchOptionId);
            // The flag is sent as a Boolean parameter; how it changes the selection is left to the
            // procedure.
            database.AddInParameter(command, "considerShowInMatrixSetting", DbType.Boolean,
                considerShowInMatrixSetting);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Guided-browse version of GetBoundarySearchOptions, keyed by a guided-browse search group
        /// id and calling its own procedure.
        /// </summary>
        public SearchOptionCollection GetGuidedBrowseBoundarySearchOptions(int categoryId, int guidedBrowseSearchGroupId,
            int numberOfResults, string mainIndexSelection, int selectedSearchOptionId, bool considerShowInMatrixSetting)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetGuidedBrowseBoundarySearchOptionsList");
            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);
            database.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);
            database.AddInParameter(command, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "selectedSearchOptionId", DbType.Int32, selectedSearchOptionId);
            database.AddInParameter(command, "considerShowInMatrixSetting", DbType.Boolean, 
                considerShowInMatrixSetting);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Filters secondary options by primary options within a category. Both option sets are
        /// passed as strings, in whatever format the procedure parses.
        /// </summary>
        public SearchOptionCollection GetSecondarySearchOptionsFilteredByPrimaryOptions(int categoryId, string primaryOptions,
            string secondaryOptions, bool considerShowInMatrixSetting)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSecondarySearchOptionsFilteredByPrimaryOptionsList");
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "primaryOptions", DbType.String, primaryOptions);
            database.AddInParameter(command, "secondaryOptions", DbType.String, secondaryOptions);
            database.AddInParameter(command, "considerShowInMatrixSetting", DbType.Boolean,
                considerShowInMatrixSetting);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one segment of a group's options. It combines the boundary parameters with
        /// startIndex and endIndex, and doesn't request a total count.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsSegment(int categoryId, int searchGroupId, int numberOfResults,
            string mainIndexSelection, int startIndex, int endIndex, int selectedSearchOptionId, bool considerShowInMatrixSetting)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsSegmentList");
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "searchGroupId", DbType.Int32, searchGroupId);
            database.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);
            database.AddInParameter(command, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            database.AddInParameter(command, "selectedSearchOptionId", DbType.Int32, selectedSearchOptionId);
            database.AddInParameter(command, "considerShowInMatrixSetting", DbType.Boolean,
                considerShowInMatrixSetting);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Guided-browse segment lookup that takes a single selected option id. The overload
        /// further down takes a string of option ids instead, and the compiler picks between them
        /// by the type of that argument.
        /// </summary>
        public SearchOptionCollection GetGuidedBrowseSearchOptionsSegment(int categoryId, int guidedBrowseSearchGroupId,
            int numberOfResults, string mainIndexSelection, int startIndex, int endIndex, int selectedSearchOptionId, bool considerShowInMatrixSetting)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetGuidedBrowseSearchOptionsSegmentList");
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);
            database.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);
            database.AddInParameter(command, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            database.AddInParameter(command, "selectedSearchOptionId", DbType.Int32, selectedSearchOptionId);
            database.AddInParameter(command, "considerShowInMatrixSetting", DbType.Boolean,
                considerShowInMatrixSetting);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes all options of a search group in a single call. The affected-row count returned
        /// by ExecuteNonQuery is discarded, so the caller cannot tell whether anything was removed.
        /// </summary>
        public void DeleteSearchOptionsBySearchGroupId(int groupId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearchCategory_DeleteSearchOptionsByGroupId");
            database.AddInParameter(command, "groupId", DbType.Int32, groupId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Same as the group delete, but removes every option tied to a site id.
        /// </summary>
        public void DeleteSearchOptionsBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearchCategory_DeleteSearchOptionsBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Lists the options of a category search group using the publicSearch_ procedure. Rows map
        /// the same way as in the other list methods.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsByCategorySearchGroupId(int categorySearchGroupId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetSearchOptionsByCategorySearchGroupIdList");
            database.AddInParameter(command, "categorySearchGroupId", DbType.Int32, categorySearchGroupId);
            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Category search group lookup narrowed by a vendor id string.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsByCategorySearchGroupIdVendorIds(int categorySearchGroupId, string vendorIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetSearchOptionsByCategorySearchGroupIdVendorIdsList");
            database.AddInParameter(command, "categorySearchGroupId", DbType.Int32, categorySearchGroupId);
            database.AddInParameter(command, "vendorIds", DbType.String, vendorIds);
            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the boundary options of fixed-size segments for a guided-browse group.
        /// segmentSize is passed unchanged; how the boundaries are picked is up to the procedure.
        /// </summary>
        public SearchOptionCollection GetFixedGuidedBrowseSegmentBoundarySearchOptions(int guidedBrowseSearchGroupId, int segmentSize)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSegmentBoundarySearchOptions");
            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);
            database.AddInParameter(command, "segmentSize", DbType.Int32, segmentSize);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the options of one segment, chosen by pageIndex together with segmentSize. Both
        /// values are passed to the procedure as they are.
        /// </summary>
        public SearchOptionCollection GetFixedGuidedBrowseSegmentSearchOptions(int guidedBrowseSearchGroupId, int segmentSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSegmentSearchOptions");
            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);
            database.AddInParameter(command, "segmentSize", DbType.Int32, segmentSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns plain strings from the option_index column, in the order the procedure gives
        /// them, rather than SearchOption entities. No rows gives an empty list.
        /// </summary>
        public List<String> GetFixedGuidedBrowseAlphabeticalSearchOptionsIndex(int guidedBrowseSearchGroupId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetAlphabeticalSearchOptionsIndex");
            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);

            List<String> result = new List<string>();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    result.Add(reader.GetString("option_index"));
                }
            }
            return result;
        }

        /// <summary>
        /// Boundary lookup that takes several selected option ids as one string, where the earlier
        /// boundary methods take a single int id.
        /// </summary>
        public SearchOptionCollection GetAllFixedGuidedBrowseBoundarySearchOptions(int categoryId, int searchGroupId,
            int numberOfResults, string mainIndexSelection, string selectedSearchOptionIds, bool considerShowInMatrixSetting)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetAllFixedGuidedBrowseBoundarySearchOptionsList");
            database.AddInParameter(command, "searchGroupId", DbType.Int32, searchGroupId);
            database.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);
            database.AddInParameter(command, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "selectedSearchOptionIds", DbType.String, selectedSearchOptionIds);
            database.AddInParameter(command, "considerShowInMatrixSetting", DbType.Boolean,
                considerShowInMatrixSetting);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Guided-browse version of the method above, taking a guided-browse search group id and
        /// calling its own procedure.
        /// </summary>
        public SearchOptionCollection GetFixedGuidedBrowseBoundarySearchOptions(int categoryId, int guidedBrowseSearchGroupId,
            int numberOfResults, string mainIndexSelection, string selectedSearchOptionIds, bool considerShowInMatrixSetting)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetFixedGuidedBrowseBoundarySearchOptionsList");
            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);
            database.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);
            database.AddInParameter(command, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "selectedSearchOptionIds", DbType.String, selectedSearchOptionIds);
            database.AddInParameter(command, "considerShowInMatrixSetting", DbType.Boolean,
                considerShowInMatrixSetting);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Segment lookup restricted by a string of search option ids. Unlike the other segment
        /// methods, it sends no show-in-matrix flag.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsSegmentWithPrimaryOptions(int categoryId, int searchGroupId, int numberOfResults,
            string mainIndexSelection, int startIndex, int endIndex, string searchOptionIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsSegmentListWithPaging");
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "searchGroupId", DbType.Int32, searchGroupId);
            database.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);
            database.AddInParameter(command, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            database.AddInParameter(command, "searchOptionIds", DbType.String, searchOptionIds);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Same segment and paging parameters as the method above, without an option id list,
        /// calling the procedure for options outside the primary ones.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsSegmentWithoutPrimaryOptions(int categoryId, int searchGroupId,
            int numberOfResults, string mainIndexSelection, int startIndex, int endIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsSegmentListWithoutPrimaryOptionsWithPaging");
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "searchGroupId", DbType.Int32, searchGroupId);
            database.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);
            database.AddInParameter(command, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Overload that takes a string of option ids where the earlier one takes a single int, and
        /// calls a paging variant of the procedure.
        /// </summary>
        public SearchOptionCollection GetGuidedBrowseSearchOptionsSegment(int categoryId, int guidedBrowseSearchGroupId,
            int numberOfResults, string mainIndexSelection, int startIndex, int endIndex, string searchOptionIds, bool considerShowInMatrixSetting)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetGuidedBrowseSearchOptionsSegmentListWithPaging");
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);
            database.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);
            database.AddInParameter(command, "mainIndexSelection", DbType.String, mainIndexSelection);
            database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            database.AddInParameter(command, "searchOptionIds", DbType.String, searchOptionIds);
            database.AddInParameter(command, "considerShowInMatrixSetting", DbType.Boolean,
                considerShowInMatrixSetting);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Fetches options of a search group for every segment, given the already selected options.
        /// </summary>
        public SearchOptionCollection GetFixedGuidedBrowseAllSegmentSearchGroupSearchOptions(int categoryId, int searchGroupId, string selectedOptions)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetFixedGuidedBrowseAllSegmentSearchGroupSearchOptionsList");
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "searchGroupId", DbType.Int32, searchGroupId);
            database.AddInParameter(command, "selectedOptions", DbType.String, selectedOptions);
            // CommandTimeout is in seconds. It is raised to 300 here, and it must be set before
            // ExecuteReader runs for it to apply.
            command.CommandTimeout = 300;
            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Same as the method above, but keyed by a guided-browse search group id. It uses the same
        /// 300-second timeout.
        /// </summary>
        public SearchOptionCollection GetFixedGuidedBrowseAllSegmentGuidedBrowseSearchGroupSearchOptions(int categoryId, int guidedBrowseSearchGroupId, string selectedOptions)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetFixedGuidedBrowseAllSegmentGuidedBrowseSearchGroupSearchOptionsList");
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "guidedBrowseSearchGroupId", DbType.Int32, guidedBrowseSearchGroupId);
            database.AddInParameter(command, "selectedOptions", DbType.String, selectedOptions);
            command.CommandTimeout = 300;
            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Overload that takes a GuidedBrowseQueryParameter. GuidedBrowseQueryBuilder turns the
        /// parameters into query text, which goes as a single string parameter to the generic
        /// execute procedure. Each row becomes a PrebuildGuidedBrowse instead of a SearchOption.
        /// </summary>
        public PrebuildGuidedBrowseCollection GetBoundarySearchOptions(GuidedBrowseQueryParameter parameters)
        {
            var guidedBrowseQueryBuilder = new GuidedBrowseQueryBuilder(parameters);

            var query = guidedBrowseQueryBuilder.BuilderBoundrySearchOptionQuery();

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_ExecuteSql");
            // The 120-second timeout applies only to this command. The other methods keep the
            // provider's default unless they set their own.
            command.CommandTimeout = 120; 
            database.AddInParameter(command, "query", DbType.String, query);; 

            PrebuildGuidedBrowseCollection result = new PrebuildGuidedBrowseCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var prebuildGuidedBrowse = new PrebuildGuidedBrowse();
                    // Each row describes one range: the ids and names of its first and last
                    // option, and all option ids in it as one string.
                    prebuildGuidedBrowse.StartSearchOptionId = reader.GetInt32("start_search_option_id");
                    prebuildGuidedBrowse.EndSearchOptionId = reader.GetInt32("end_search_option_id");
                    prebuildGuidedBrowse.StartSearchOptionName = reader.GetString("start_search_option_name");
                    prebuildGuidedBrowse.EndSearchOptionName = reader.GetString("end_search_option_name");
                    // search_options is kept as the raw string the query returns; it is not split
                    // into ids here.
                    prebuildGuidedBrowse.AllSearchOptionIds = reader.GetString("search_options");
                    result.Add(prebuildGuidedBrowse);
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the filter query from GuidedBrowseQueryBuilder through the same execute procedure
        /// and returns only the search_options value of the first row. Any further rows are
        /// ignored, and with no rows the result is String.Empty rather than null.
        /// </summary>
        public String GetFilteredSearchOptions(GuidedBrowseQueryParameter parameters)
        {
            var guidedBrowseQueryBuilder = new GuidedBrowseQueryBuilder(parameters);

            var query = guidedBrowseQueryBuilder.BuilderFilterBoundrySearchOptionQuery();

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_ExecuteSql");
            command.CommandTimeout = 120;
            database.AddInParameter(command, "query", DbType.String, query);

            String result = String.Empty;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    result = reader.GetString("search_options");
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the product-count query built from the same parameters. It reads product_count from
        /// the first row, returns 0 when there is no row, and sets no timeout of its own.
        /// </summary>
        public int GetProductCount(GuidedBrowseQueryParameter parameters)
        {
            var guidedBrowseQueryBuilder = new GuidedBrowseQueryBuilder(parameters);
            var query = guidedBrowseQueryBuilder.BuildRetrieveProductCountQuery();

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_ExecuteSql");
            database.AddInParameter(command, "query", DbType.String, query);

            int result = 0;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    result = reader.GetInt32("product_count");
                }
            }

            return result;
        }

        /// <summary>
        /// Paged, text-filtered group lookup that also passes an option id, under the parameter
        /// name optionId. Like the other paged methods, it reads totalCount after the reader is
        /// closed.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsBySearchGroupIdSearchOptionNameOptionIdWithPaging(int groupId, string searchText,
            int searchOptionId, int startIndex, int endIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptionsByGroupIdOptionIdNameWithPagingList");
            database.AddInParameter(command, "groupId", DbType.Int32, groupId);
            database.AddInParameter(command, "optionId", DbType.Int32, searchOptionId);
            database.AddInParameter(command, "searchText", DbType.String, searchText);
            database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption searchOption = new SearchOption();
                    PopulateEntityFromReader(reader, searchOption);
                    result.Add(searchOption);
                }
            }
            result.TotalCount = (int?)database.GetParameterValue(command, "totalCount");

            return result;
        }

        /// <summary>
        /// Groups options by product id for a list of products and search groups, both passed as
        /// strings. It creates the key on the first row for a product, then appends every row,
        /// which gives the same grouping as GetSearchOptionsByProductIds.
        /// </summary>
        public Dictionary<int, SearchOptionCollection> GetProductSearchOptionsByProductIdListSearchGroupIdList(String productIdList, string searchGroupIdList)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetProductSearchOptionsByProductIdListSearchGroupList");
            database.AddInParameter(command, "productIds", DbType.String, productIdList);
            database.AddInParameter(command, "searchGroupIds", DbType.String, searchGroupIdList);

            Dictionary<int, SearchOptionCollection> result = new Dictionary<int, SearchOptionCollection>();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    int productId = reader.GetInt32("product_id");
                    if (!result.ContainsKey(productId)) { result.Add(productId, new SearchOptionCollection()); }

                    var entity = new SearchOption();
                    PopulateEntityFromReader(reader, entity);
                    result[productId].Add(entity);
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the options whose ids are listed in one string. Ids the procedure finds no row for
        /// simply produce no entity.
        /// </summary>
        public SearchOptionCollection GetSearchOptions(string searchOptionIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetSearchOptions");
            database.AddInParameter(command, "optionIds", DbType.String, searchOptionIds);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption entity = new SearchOption();
                    PopulateEntityFromReader(reader, entity);
                    result.Add(entity);
                }
            }
            return result;
        }

        /// <summary>
        /// Same as GetSearchOptions, but calls the procedure that returns only enabled options.
        /// </summary>
        public SearchOptionCollection GetEnabledSearchOptions(string searchOptionIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetEnabledSearchOptions");
            database.AddInParameter(command, "optionIds", DbType.String, searchOptionIds);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption entity = new SearchOption();
                    PopulateEntityFromReader(reader, entity);
                    result.Add(entity);
                }
            }
            return result;
        }

        /// <summary>
        /// Lists the options linked to a category through an admin procedure, using the same row
        /// mapping as the other list methods.
        /// </summary>
        public SearchOptionCollection GetSearchOptionsByCategoryId(int categoryId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminCategory_GetSearchOptionsByCategoryId");
            database.AddInParameter(command, "categoryId", DbType.String, categoryId);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption entity = new SearchOption();
                    PopulateEntityFromReader(reader, entity);
                    result.Add(entity);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the options the procedure reports as modified. The limit value is passed
        /// unchanged, and any cap it puts on the row count is applied by the procedure.
        /// </summary>
        public SearchOptionCollection GetUpdatedSearchOptions(int limit)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearchOption_GetModifiedSearchOptions");
            database.AddInParameter(command, "limit", DbType.Int32, limit);

            SearchOptionCollection result = new SearchOptionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SearchOption entity = new SearchOption();
                    PopulateEntityFromReader(reader, entity);
                    result.Add(entity);
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the content-modified flag for many options in one call. The ids go as one string
        /// and the new flag value as a Boolean, and nothing is returned.
        /// </summary>
        public void UpdateModifiedStatusOfSearchOptions(string searchOptIds, bool contentModified)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearchOption_UpdateSearchOptionContentModifiedStatus");
            database.AddInParameter(command, "searchOptIds", DbType.String, searchOptIds);
            database.AddInParameter(command, "contentModified", DbType.Boolean, contentModified);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Looks up one option by its name within a search group. It returns null when no row comes
        /// back, and only the first row is mapped if the procedure returns several.
        /// </summary>
        public SearchOption GetSearchOptionBySearchOptionNameAndGroupId(String searchOptionName, int searchGroupId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearchOption_GetSearchOptionBySearchOptionNameAndGroupId");
            database.AddInParameter(command, "searchOptionName", DbType.String, searchOptionName);
            database.AddInParameter(command, "searchGroupId", DbType.Int32, searchGroupId);

            SearchOption result = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    result = new SearchOption();
                    PopulateEntityFromReader(reader, result);
                }
            }
            return result;
        }

        /// <summary>
        /// Get the maximum sort order of search options
        /// </summary>
        public int GetMaxSortOrderOfSearchOptions()
        {
            // The procedure takes no parameters. If it returns no row, the method returns 0.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearchOption_GetMaximumSortOrderOfSearchOptions");

            int maxSortOrder = 0;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    maxSortOrder = reader.GetInt32("max_sort_order");
                }
            }
            return maxSortOrder;
        }
        #endregion
    }
}
