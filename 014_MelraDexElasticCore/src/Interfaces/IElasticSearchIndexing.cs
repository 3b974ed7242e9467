namespace MelraDex.Elastic.Core.Interfaces
{
    using System.Collections.Generic;
    using MelraDex.Elastic.Core.Enums;
    using MelraDex.Elastic.Core.QueryBuilders.Document;
    using MelraDex.Elastic.Core.SearchModels;

    /// <summary>
    /// Interface for elastic search indexing.
    /// </summary>
    public interface IElasticSearchIndexing : IElasticSearchBase
    {
        /// <summary>
        /// Create the Article Index using the Mapping.
        /// </summary>
        /// <param name="indexName">Name of the Index</param>
        /// <param name="tokenizer">Tokenizer to be used, If it is empty the system's default token will be used</param>
        /// <param name="synonymFile">Synonym file path, If it is empty the synonym will not be created.</param>
        /// <param name="searchGroupIdsandBoost">Boost is need for the search group</param>
        void CreateArticleIndex(string indexName, string tokenizer, string synonymFile, Dictionary<int, int> searchGroupIdsandBoost);

        /// <summary>
        /// Create the Vendor Index using the Mapping.
        /// </summary>
        /// <param name="indexName">Name of the Index</param>
        /// <param name="tokenizer">Tokenizer to be used, If it is empty the system's default token will be used</param>
        /// <param name="synonymFile">Synonym file path, If it is empty the synonym will not be created.</param>
        void CreateVendorIndex(string indexName, string tokenizer, string synonymFile);

        /// <summary>
        /// Create the Forum Thread Index using the Mapping.
        /// </summary>
        /// <param name="indexName">Name of the Index</param>
        /// <param name="tokenizer">Tokenizer to be used, If it is empty the system's default token will be used</param>
        /// <param name="synonymFile">Synonym file path, If it is empty the synonym will not be created.</param>
        void CreateForumThreadIndex(string indexName, string tokenizer, string synonymFile);

        /// <summary>
        /// Create the Product Index using the Mapping.
        /// </summary>
        /// <param name="indexName">Name of the Index</param>
        /// <param name="tokenizer">Tokenizer to be used, If it is empty the system's default token will be used</param>
        /// <param name="synonymFile">Synonym file path, If it is empty the synonym will not be created.</param>
        /// <param name="searchGroupIdsandBoost">Boost is need for the search group</param>
        /// <param name="specTypeIdsandBoost">Boost need for the specification type</param>
        void CreateProductIndex(string indexName, string tokenizer, string synonymFile, Dictionary<int, int> searchGroupIdsandBoost, Dictionary<int, int> specTypeIdsandBoost);

        /// <summary>
        /// Checks the Index is exist or not.
        /// </summary>
        /// <param name="index">index name</param>
        /// <param name="server">Elastic search server url</param>
        /// <returns>returns whether index is indexed or not</returns>
        bool IndexExists(string index, string server);

        /// <summary>
        /// Indexes the Article Bulk.
        /// </summary>
        /// <param name="documents">list of articles to index</param>
        /// <param name="siteCode">Site Code</param>
        /// <param name="server">Elastic search server url</param>
        /// <returns>returns bulk delete response document</returns>
        BulkDeleteResponseDocument IndexArticleBulk(List<SearchArticleModel> documents, string siteCode, string server);

        /// <summary>
        /// Deletes a document from index using bulk api. http://{host}:{port}/_bulk
        /// </summary>
        /// <param name="siteCode">Index name</param>
        /// <param name="documents">Document ids to delete</param>
        /// <param name="indexType">document type</param>
        /// <param name="server">Elastic search server url</param>
        /// <returns>returns bulk delete response document</returns>
        BulkDeleteResponseDocument DeleteBulkByIds(string siteCode, List<int> documents, DocumentType indexType, string server);

        /// <summary>
        /// Indexes the vendor Bulk.
        /// </summary>
        /// <param name="documents">list of vendors to index</param>
        /// <param name="siteCode">Site Code</param>
        /// <param name="server">Elastic search server url</param>
        /// <returns>returns bulk delete response document</returns>
        BulkDeleteResponseDocument IndexVendorBulk(List<SearchVendorModel> documents, string siteCode, string server);

        /// <summary>
        /// Indexes the product Bulk.
        /// </summary>
        /// <param name="documents">list of products to index</param>
        /// <param name="siteCode">Site Code</param>
        /// <param name="server">Elastic search server url</param>
        /// <returns>returns bulk delete response document</returns>
        BulkDeleteResponseDocument IndexProductBulk(List<SearchProductModel> documents, string siteCode, string server);

        /// <summary>
        /// Indexes the Forum thread of the Forum.
        /// </summary>
        /// <param name="documents">list of forum thread's to index</param>
        /// <param name="siteCode">Site Code</param>
        /// <param name="server">Elastic search server url</param>
        /// <returns>returns bulk delete response document</returns>
        BulkDeleteResponseDocument IndexForumThreadBulk(List<SearchForumThreadModel> documents, string siteCode, string server);
    }
}
