using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Read-only DAO. All four procedure-name overrides throw NotSupportedException, so any base
    /// operation that reads one of those names fails. Results come only from the search methods
    /// below.
    /// </summary>
    public sealed class ContentSearchDao : BaseDao<ContentSearchResult>, Interfaces.IContentSearchDao
    {
        public ContentSearchDao()
        {
            
        }

        #region IDao<ContentSearchResult> Members

        /// <summary>
        /// Inserts the ContentSearch entity
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Updates the ContentSearch entity
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Deletes the ContentSearch entity
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets the content searchstored procedure name
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Populates an entity from a SQL data reader
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ContentSearchResult entity)
        {
            // There is no PopulateParametersFromEntity override because this DAO never writes a
            // ContentSearchResult. This reader mapping is used only for rows from
            // publicSearch_SearchContent.
            base.PopulateEntityFromReader(reader, entity);
            entity.ContentId = reader.GetInt32("content_id");
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.Rank = reader.GetInt32("rank");
            entity.Relevance = reader.GetInt32("relevance");
            entity.SiteId = reader.GetInt32("site_id");
        }

        #endregion

        #region IContentSearchDao Members


        /// <summary>
        /// Performs the fulltext search for content of type
        /// </summary>
        /// <param name="siteId">The site id</param>
        /// <param name="searchFor">The search terms</param>
        /// <param name="numberOfResultsToRetrieve">The number of results to retrieve</param>
        /// <param name="targetContentType">Optional filter for the target content type i.e. Article or Video</param>
        /// <returns>
        /// A collection of content search entities
        /// </returns>
        public ContentSearchResultCollection SearchContent(int siteId, string searchFor, int numberOfResultsToRetrieve, ContentType targetContentType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicSearch_SearchContent");

            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.AddInParameter(cmd, "searchFor", DbType.String, searchFor);
            db.AddInParameter(cmd, "numberOfRecords", DbType.Int32, numberOfResultsToRetrieve);
            db.AddInParameter(cmd, "targetContentTypeId", DbType.Int32, (int)targetContentType);

            // Created before the query runs, so a search with no matches returns an empty
            // collection, never null.
            ContentSearchResultCollection contentSearchCollection = new ContentSearchResultCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while(reader.Read())
                {
                    ContentSearchResult contentSearchResult = new ContentSearchResult();
                    PopulateEntityFromReader(reader, contentSearchResult);
                    contentSearchCollection.Add(contentSearchResult);
                }
            }
            return contentSearchCollection;
        }

        /// <summary>
        /// Performs an variable columns search for content 
        /// of type Product, Service or ContentBlocks. 
        /// </summary>
        /// <param name="query">The raw sql to search with</param>
        /// <param name="columns">The columns to check that are inside the raw sql query</param>
        /// <returns>A search object container</returns>
        public ContentPickerResultInformation GetContentPickerSearchResults(string query, StringCollection columns)
        {
            var searchContent = new ContentPickerResultInformation();

            var db = DatabaseFactory.CreateDatabase();
            // The whole query text is sent as one string parameter. The columns list is not
            // checked against it, so every name in columns must appear as a column in the result
            // set.
            DbCommand cmd = db.GetStoredProcCommand("publicPlatform_ExecuteSql");

            db.AddInParameter(cmd, "query", DbType.String, query);

            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    // A new collection is built for each row so that the entries added to Results
                    // never share one instance.
                    var tmpStore = new NameValueCollection();

                    foreach (string value in columns)
                    {
                        // If columns holds the same name twice, NameValueCollection.Add keeps a
                        // single key and joins both values with a comma.
                        tmpStore.Add(value, reader[value].ToString());
                    }

                    searchContent.Results.Add(tmpStore);
                }
            }
            return searchContent;
            
        }

        /// <summary>
        /// Returns a Dictionary containing the filters KeyValue pair
        /// </summary>
        /// <param name="query">The raw sql to execute</param>
        /// <param name="keyColumn">The Key field to check</param>
        /// <param name="valueColumn">The value field to check</param>
        /// <returns>A dictionary of key and value pairs read from the result</returns>
        public System.Collections.Generic.Dictionary<string, string> GetContentPickerDropDownResults(string query, string keyColumn, string valueColumn)
        {
            var searchContent = new System.Collections.Generic.Dictionary<string, string>();

            var db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicPlatform_ExecuteSql");

            db.AddInParameter(cmd, "query", DbType.String, query);

            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    // Dictionary.Add throws ArgumentException on a repeated key. The query must
                    // therefore return distinct keyColumn values, or the call fails part way
                    // through the rows.
                    searchContent.Add(reader[keyColumn].ToString(), reader[valueColumn].ToString());
                }
            }
            return searchContent;
        }

        /// <summary>
        /// Performs an variable columns search for content 
        /// of type Product, Service or ContentBlocks. 
        /// Includes a TotalResult calculation
        /// </summary>
        /// <param name="query">The raw sql to search with</param>
        /// <param name="columns">The columns to check that are inside the raw sql query</param>
        /// <returns>A search object container</returns>
        public ContentPickerResultInformation GetContentPickerBrowseResults(string query, StringCollection columns)
        {
            var searchContent = new ContentPickerResultInformation();
            var db = DatabaseFactory.CreateDatabase();

            DbCommand cmd = db.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");

            db.AddInParameter(cmd, "query", DbType.String, query);
            // Size 4 is the byte width of an Int32 output parameter.
            db.AddOutParameter(cmd, "totalCount", DbType.Int32, 4);

            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    var tmpStore = new NameValueCollection();

                    foreach (string value in columns)
                    {
                        tmpStore.Add(value, reader[value].ToString());
                    }

                    searchContent.Results.Add(tmpStore);
                }
            }

            // Output parameter values are only filled in once the reader is closed, so this read
            // has to stay after the using block. The unboxing cast throws if totalCount comes back
            // null.
            searchContent.Total = (int)db.GetParameterValue(cmd, "totalCount");

            return searchContent;
        }
        
        #endregion
    }
}
