using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using System.Collections.Generic;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the SpecificationType table.
    /// </summary>
    public interface ISpecificationTypeDao : IDao<SpecificationType>
    {
        /// <summary>
        /// Gets all specification types registered for the category.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="fetchMatrixVisible">If true, specification types whose display type is not other/hidden will be fetched. 
        /// if false, all specification types will be fetched</param>
        /// <returns>A collection of specification types.</returns>
        SpecificationTypeCollection GetSpecificationTypesByCategoryId(int categoryId, bool? fetchMatrixVisible);

        /// <summary>
        /// Gets all specification types registered for a site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns>A collection of specification types.</returns>
        SpecificationTypeCollection GetSpecificationTypesBySiteId(int siteId);

        /// <summary>
        /// Returns list of specification type associated with the given category id list
        /// </summary>
        /// <param name="categoryIds">category ids</param>
        /// <returns>list of specification type</returns>
        SpecificationTypeCollection GetSpecificationTypeByCategoryIdsList(int[] categoryIds);

        /// <summary>
        /// Deletes specification types of a site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        [ClearCache(false)]
        void DeleteSpecificationTypeListBySiteId(int siteId);

        /// <summary>
        /// Returns the list of all specification types identified by the content id and content type
        /// </summary>
        /// <param name="contentType">content type</param>
        /// <param name="contentId">Id of the content</param>
        /// <returns>list of specification types</returns>
        SpecificationTypeCollection GetSpecificationTypes(ContentType contentType, int contentId);

        /// <summary>
        /// Retrieves the specification type by specification queryType name and SiteId
        /// </summary>
        /// <param name="siteId">site id</param>
        /// <param name="specificationName">the specification queryType</param>
        /// <returns>SpecificationType</returns>
        SpecificationType GetSpecificationType(int siteId, string specificationName);

        /// <summary>
        /// Gets a specification type collection based on the site and search string.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageIndex">The Page index.</param>
        /// <param name="pageSize">The Page size.</param>
        /// <param name="searchText">The search text.</param>
        /// <returns>SpecificationTypeCollection</returns>
        SpecificationTypeCollection GetSpecificationTypeListBySiteIdPageIndexPageSize(int siteId, int pageIndex, int pageSize, string searchText);

        /// <summary>
        /// Gets the unique specification types of a vendor.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="categoryId">The category id.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="liveProductsOnly">if set to <c>true</c> [live products only].</param>
        /// <returns>List of specification types specific to the Specifications of the vendor.</returns>
        [NoCache]
        SpecificationTypeCollection GetSpecificationTypesByVendorIdCategoryId(int vendorId, int categoryId, int siteId, bool liveProductsOnly);


        /// <summary>
        /// Gets a collection of specification type not in the given list.
        /// </summary>
        /// <param name="specificationIds">The specification ids.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>List of specification types.</returns>
        SpecificationTypeCollection GetSpecificationTypesNotHavingIds(string specificationIds, int siteId);

         /// <summary>
        /// Gets the specification types.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageIndex">The page index.</param>
        /// <param name="pageSize">The page size.</param>
        /// <returns></returns>
        SpecificationTypeCollection GetSpecificationTypes(int siteId, int pageIndex, int pageSize);
		
		/// <summary>
        /// Gets the specification types.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="searchText">The search text to be searched.</param>
        /// <param name="numberOfResults">No: of results to return.</param>
        /// <returns></returns>
        SpecificationTypeCollection GetSpecificationTypes(int siteId, string searchText, int numberOfResults);

        /// <summary>
        /// Gets the model specification types by product id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        SpecificationTypeCollection GetModelSpecificationTypesByProductId(int productId, int siteId);

        /// <summary>
        /// Gets the list of specification types of the specified models and specification queryType Ids.
        /// </summary>
        /// <param name="productIds">The product ids,delimited by two spaces.</param>
        /// <param name="specificationTypeIds">The specificationtype ids,delimited by two spaces.</param>
        SpecificationTypeCollection GetSpecificationTypes(string productIds, string specificationTypeIds);

        /// <summary>
        /// Gets the enable model specification types by product id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        SpecificationTypeCollection GetEnableModelSpecificationTypesByProductId(int productId, int siteId);

        /// <summary>
        /// Gets the content specification type information collection by content type id and content id list.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentIdList">The content id list.</param>
        /// <returns></returns>
        [NoCache]
        ContentSpecificationTypeInformationCollection GetContentSpecificationTypeInformationCollectionByContentTypeIdContentIdList(ContentType contentType, string contentIdList);

        /// <summary>
        /// Gets all content specification types for the content type.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="itemContentType">Type of the content that is for comparing.</param>
        /// <param name="contentId">The content id.</param>
        /// <returns></returns>
        SpecificationTypeCollection GetContentSpecificationTypeCollectionByContentTypeContentId(ContentType contentType, ContentType itemContentType, int contentId);

        /// <summary>
        /// Gets the updated specification types.
        /// </summary>
        /// <param name="limit">The limit.</param>
        /// <returns></returns>
        SpecificationTypeCollection GetUpdatedSpecificationTypes(int limit);

        /// <summary>
        /// Updates the modified status of specification types.
        /// </summary>
        /// <param name="specTypeIds">The spec type ids.</param>
        /// <param name="contentModified">if set to <c>true</c> [content modified].</param>
        void UpdateModifiedStatusOfSpecificationTypes(string specTypeIds, bool contentModified);
    }
}
