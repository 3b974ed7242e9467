using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Caching;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer for vendors; the methods taking id lists as strings return dictionaries
    /// keyed by the id they were grouped on.
    /// </summary>
    public interface IVendorDao : IDao<Vendor>
    {
        /// <summary>
        /// Returns the vendors offering one product.
        /// </summary>
        VendorCollection GetVendorsByProductId(int productId);

        /// <summary>
        /// Returns the vendors listed in one category.
        /// </summary>
        VendorCollection GetVendorsByCategoryId(int categoryId);

        /// <summary>
        /// Same as GetVendorsByCategoryId, ordered by the column named in sortBy.
        /// </summary>
        VendorCollection GetVendorsByCategoryIdWithSorting(int categoryId, string sortBy);

        /// <summary>
        /// Returns a site's vendors ordered by the column named in sortBy.
        /// </summary>
        VendorCollection GetVendorsBySiteId(int siteId, string sortBy);
        /// <summary>
        /// Returns one vendor's product counts grouped by product rank.
        /// </summary>
        VendorProductCounts GetVendorProductCountByProductRank(int vendorId);
        /// <summary>
        /// Returns one page of a category's non-paying vendors between startRowIndex and
        /// endRowIndex; GetNonePayingVendorCount gives the total for paging.
        /// </summary>
        VendorCollection GetNonpayingVendors(int categoryId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// Returns the vendor recorded as the manufacturer of the product.
        /// </summary>
        Vendor GetManufacturer(int productId);

        /// <summary>
        /// Returns every non-paying vendor of a category, without paging.
        /// </summary>
        VendorCollection GetAllNonpayingVendors(int categoryId);

        /// <summary>
        /// Returns at most selectLimit vendors of a site whose name matches value; a null isEnabled
        /// leaves the enabled state out of the filter.
        /// </summary>
        VendorCollection GetVendorsBySiteIdLikeVendorName(int siteId, string value, bool? isEnabled, int selectLimit);

        /// <summary>
        /// Deletes the Vendors by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        [ClearCache(false)]
        void DeleteVendors(int siteId);

        /// <summary>
        /// Returns one page of a site's vendors between startIndex and endIndex, filtered by search
        /// and sorted by sortBy and sortOrder.
        /// </summary>
        VendorCollection GetVendors(int siteId, string sortBy, string sortOrder, int startIndex, int endIndex, string search);

        /// <summary>
        /// Gets the filtered vendors.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="search">The search.</param>
        /// <param name="numberOfItems">The no of items which we need.</param>
        /// <returns></returns>
        VendorCollection GetFilteredVendors(int siteId, string search, int numberOfItems);

        /// <summary>
        /// Gets the vendor live product count.
        /// </summary>
        /// <param name="vendor">The vendor.</param>
        /// <returns></returns>
        int GetVendorLiveProductCount(Vendor vendor);

        /// <summary>
        /// Gets the offline product count by site id vendor id category id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        int GetOfflineProductCountBySiteIdVendorIdCategoryId(int siteId, int vendorId, int categoryId);

        /// <summary>
        /// Gets the parent vendors by site id like vendor name.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="value">The value.</param>
        /// <param name="isEnabled">The is enabled.</param>
        /// <param name="selectLimit">The select limit.</param>
        /// <param name="parentVendorIdOnly">if set to <c>true</c> [parent vendor id only].</param>
        /// <returns></returns>
        VendorCollection GetParentVendorsBySiteIdLikeVendorName(int siteId, string value, bool? isEnabled, int selectLimit, bool parentVendorIdOnly);

        /// <summary>
        /// Returns the vendors of a site that sit under the given parent vendor.
        /// </summary>
        VendorCollection GetChildVendorsBySiteId(int siteId, int parentVendorId);

        /// <summary>
        /// Returns the vendors for a delimited list of vendor ids.
        /// </summary>
        VendorCollection GetVendorsByIds(string vendorIds);

        /// <summary>
        /// Gets the vendor information.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        VendorProductSummaryCollection GetVendorInformation(VendorListQueryParameter parameter);

        /// <summary>
        /// Gets the vendors.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        VendorCollection GetVendors(VendorListQueryParameter parameter);

        /// <summary>
        /// Gets the vendors vendors product summary.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <returns></returns>
        VendorProductCounts GetVendorProductSummary(int vendorId);

        /// <summary>
        /// Gets the vendors by product ids.
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        /// <returns></returns>
        Dictionary<int, VendorCollection> GetVendorsByProductIds(string productIds);

        /// <summary>
        /// Gets the category vendors by category ids.
        /// </summary>
        /// <param name="categoryIds">The category ids.</param>
        /// <returns></returns>
        Dictionary<int, VendorCollection> GetCategoryVendorsByCategoryIds(string categoryIds);

        /// <summary>
        /// Gets the vendors.
        /// </summary>
        /// <param name="vendorIds">The vendor ids.</param>
        /// <returns>Vendor dictionary : key-VendorId</returns>
        Dictionary<int, Vendor> GetVendors(string vendorIds);

        /// <summary>
        /// Gets vendor's lead summary information.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        VendorLeadCountCollection GetVendorLeadSummary(int vendorId, int siteId);

        /// <summary>
        /// Gets vendor's article summary information.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        VendorArticleCountCollection GetVendorArticleSummary(int vendorId, int siteId);

        /// <summary>
        /// Gets the model count for the vendor.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="vendorId">The vendor id.</param>
        /// <returns></returns>
        int GetModelCountBySiteIdVendorId(int siteId, int vendorId);

        /// <summary>
        /// Gets the enable model count for the vendor.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="vendorId">The vendor id.</param>
        /// <returns></returns>
        int GetEnableModelCountBySiteIdVendorId(int siteId, int vendorId);

        /// <summary>
        /// Gets the parent vendors.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="location">The location.</param>
        /// <returns></returns>
        VendorCollection GetParentVendorsByCategoryId(int categoryId, GeoLocation location);

        /// <summary>
        /// Gets the vendor associated products id list.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns></returns>
        List<int> GetVendorAssociatedProductIdList(int vendorId, int startIndex, int endIndex);


        /// <summary>
        /// Gets the office setup vendors by action id.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        VendorCollection GetOfficeSetupVendorsByActionId(int actionId, int siteId);

        /// <summary>
        /// Gets the vendors with in site id, search criteria etc.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        VendorCollection GetVendorsBySiteIdSortOrderSortBySearchPageList(int siteId, string sortBy, string sortOrder, int startIndex, int endIndex, string search);

        /// <summary>
        /// Gets the public vendors by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        VendorCollection GetPublicVendorsByCategoryId(int categoryId);

        /// <summary>
        /// Gets the manufacturers by product id list.
        /// </summary>
        /// <param name="productIdList">The product id  list.</param>
        /// <returns></returns>
        VendorCollection GetManufacturersByProductIdList(string productIdList);

        /// <summary>
        /// Gets the un indexed vendors with paging.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns></returns>
        VendorCollection GetUnindexedVendorsWithPaging(int siteId, int startIndex, int endIndex);

        /// <summary>
        /// Gets the none paying vendors count.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        int GetNonePayingVendorCount(int categoryId);


        /// <summary>
        /// Gets the child vendors based on parent vendor ids
        /// </summary>
        /// <param name="siteId">the site Id</param>
        /// <param name="parentVendorIds">Parent vendor ids</param>
        /// <returns></returns>
        Dictionary<int, VendorCollection> GetChildVendorsByParentVendors(int siteId, string parentVendorIds);
		/// <summary>
		/// Returns the vendors of a site that are shown as tabs.
		/// </summary>
		VendorCollection GetTabbedVendors(int siteId);

        /// <summary>
        /// Like GetVendorsByProductIds, keyed by product id, but this variant returns all vendors
        /// per product.
        /// </summary>
        Dictionary<int, VendorCollection> GetAllVendorsByProductIds(string productIds);

        /// <summary>
        /// Gets the vendor ids by specific vendor paramter.
        /// </summary>
        /// <param name="siteId">The site id</param>
        /// <param name="parameterType">The parameter type.</param>
        /// <returns>The list of vendor ids for which there the vendor paramter is defined </returns>
        List<int> GetVendorIdsBySpecificVendorParamter(int siteId, ParameterType parameterType);
    }
}
