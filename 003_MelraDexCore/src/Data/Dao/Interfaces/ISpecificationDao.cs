using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using System.Collections.Generic;
using MelraDex.Core.Data.Dao.Implementations;
using System;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the Specification table.
    /// </summary>
    public interface ISpecificationDao : IDao<Specification>
    {
        /// <summary>
        /// Returns all specifications for a given content.
        /// </summary>
        /// <param name="contentType">The content type of a content.</param>
        /// <param name="contentId">The content id.</param>
        /// <returns>A collection of specifications.</returns>
        SpecificationCollection GetSpecifications(ContentType contentType, int contentId);

        /// <summary>
        /// Updates the specification and marked the spec as Content modified.
        /// This would lead the specification being considered for Inxight on the next run of IndexSpecifications task.
        /// </summary>
        /// <param name="specification">The specification.</param>
        /// <param name="contentModified">if set to <c>true</c> [content modified].</param>
        void SaveWithContentModifiedStatus(Specification specification, bool contentModified);

        /// <summary>
        /// Returns specification for a given content and specification type.
        /// </summary>
        /// <param name="contentType">The content type of a content.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="specTypeId">The specification queryType id.</param>
        /// <returns>The specification.</returns>
        Specification GetSpecification(ContentType contentType, int contentId, int specTypeId);

        /// <summary>
        /// Deletes the specification records for the specified site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteSpecificationListBySiteId(int siteId);

        /// <summary>
        /// Returns specification for a given content and specification type.
        /// </summary>
        /// <param name="contentType">The content type of a content.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="specificationType">The specification name/type.</param>
        /// <returns>The specification.</returns>
        Specification GetSpecification(ContentType contentType, int contentId, string specificationType);

        /// <summary>
        /// Returns specifications for products and specification queryTypes.
        /// </summary>
        /// <param name="productIdValues">The product ids delimited by two spaces.</param>
        /// <param name="specificationTypeIdValues">The specification queryTypes ids delimited by two spaces.</param>
        /// <returns>The specification collection.</returns>
        SpecificationCollection GetSpecifications(string productIdValues, string specificationTypeIdValues);

        /// <summary>
        /// Returns specifications for content type with respect to the list of content Ids.
        /// </summary>
        /// <param name="contentType">type of the content.</param>
        /// <param name="contentIds">The content ids.</param>
        /// <returns></returns>
        SpecificationCollection GetSpecificationsByContentTypeAndContentIds(ContentType contentType, string contentIds);

        /// <summary>
        /// Returns specifications for the product Ids.
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        Dictionary<int, SpecificationCollection> GetSpecificationsOfProducts(string productIds);

        /// <summary>
        /// Gets the common specifications for products.
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        /// <param name="productCount">The number of products in the output.</param>
        /// <returns>
        /// Returns specifications for products and specifications queryTypes.
        /// </returns>
        SpecificationCollection GetCommonSpecifications(string productIds, int productCount);

        /// <summary>
        /// Gets a collection of same specifications for the product ids.
        /// </summary>
        /// <param name="specificationTypeId">Id of the specificationname.</param>
        /// <param name="productIds">The product ids.</param>
        /// <returns></returns>
        SpecificationCollection GetSpecifications(int specificationTypeId, string productIds);

        /// <summary>
        /// Gets the specifications which are not present in the specified parent product.
        /// </summary>
        /// <param name="parentProductId">The parent product id.</param>
        /// <param name="productIds">The product ids.</param>
        /// <returns></returns>
        SpecificationCollection GetSpecificationsNotInParent(int parentProductId, string productIds);

        /// <summary>
        /// Gets the specifications.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentIdValues">The content id values.</param>
        /// <param name="specificationType">The specification queryType.</param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        Dictionary<int, Specification> GetSpecifications(ContentType contentType, string contentIdValues, string specificationType, int siteId);

        /// <summary>
        /// Returns the COntent specifications of Category or Content w.r.to comma seperated list of content ids, i.e Contents
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="itemContentType">Type of the content that is for comparing.</param>
        /// <param name="categoryId">The category id.</param>
        /// <param name="contentIdList">The content id list.</param>
        /// <returns>Comma seperated list of content ids.</returns>
        Dictionary<int, SpecificationCollection> GetContentSpecificationsByContentTypeContentIdList(ContentType contentType, ContentType itemContentType, int categoryId, string contentIdList);

        /// <summary>
        /// Gets a specification collection for the products that are updated after a particular timestamp and
        /// specification type is in the chosen list and having the given index to fetch the specification collection.
        /// </summary>
        /// <param name="lastBatchTimeStamp">last batch timestamp</param>
        /// <param name="specTypeIds">specification Type Ids</param>
        /// <param name="startIndex">start index</param>
        /// <param name="endIndex">end index</param>
        /// <returns>SpecificationCollection</returns>
        SpecificationCollection GetNewSpecificationList(DateTime lastBatchTimeStamp, string specTypeIds, int startIndex, int endIndex);

        /// <summary>
        /// Updates the product content modified status.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModified(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the specification value by specification id.
        /// </summary>
        /// <param name="specificationId">The specification id.</param>
        /// <param name="specification">The specification.</param>
        /// <returns></returns>
        int UpdateSpecificationValueBySpecificationId(int specificationId, string specification);
    }
}
