using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Category operations for a site: categories, branches (parent and child links), vendors,
    /// products, parameters and sub homes.
    /// </summary>
    public interface ICategoryService
    {
        /// <summary>
        /// Updates the category vendor associations.
        /// </summary>
        /// <param name="saveList">The category vendor collection.</param>
        /// <param name="deleteList">The item to delete collection.</param>
        void UpdateCategoryVendorAssociations(CategoryVendorCollection saveList, CategoryVendorCollection deleteList);
        
        /// <summary>
        /// Deletes all categories from the specified site.
        /// </summary>
        /// <param name="siteId">ID of the site.</param>
        void DeleteCategories(int siteId);

        /// <summary>
        /// Deletes the category branch.
        /// </summary>
        /// <param name="categoryBranch">The category branch.</param>
        void DeleteCategoryBranch(CategoryBranch categoryBranch);

        /// <summary>
        /// Deletes the category branch.
        /// </summary>
        /// <param name="categoryBranchId">The category branch id.</param>
        void DeleteCategoryBranch(int categoryBranchId);

        /// <summary>
        /// Removes every branch that refers to the category. The overloads above remove a single
        /// branch.
        /// </summary>
        void DeleteCategoryBranchesByCategoryId(int categoryId);

        /// <summary>
        /// Deletes all category matrices from the specified site.
        /// </summary>
        /// <param name="siteId">ID of the site.</param>
        void DeleteCategoryBranches(int siteId);

        /// <summary>
        /// Deletes all category parameters from the specified site.
        /// </summary>
        /// <param name="siteId">ID of the site.</param>
        void DeleteCategoryParameters(int siteId);

        /// <summary>
        /// Deletes the category product count contributions.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCategoryProductCountContributions(int? siteId);

        /// <summary>
        /// Deletes the category vendor.
        /// </summary>
        /// <param name="categoryVendorId">The category vendor id.</param>
        void DeleteCategoryVendor(int categoryVendorId);

        /// <summary>
        /// Deletes the category vendors.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCategoryVendors(int siteId);

		/// <summary>
		/// Deletes the product category.
		/// </summary>
		/// <param name="productCategoryId">The product category id.</param>
		/// <param name="categoryId">The category id.</param>
		void DeleteProductCategory(int productCategoryId, int categoryId);

        /// <summary>
        /// Deletes the product categories.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        void DeleteProductCategories(int categoryId);

        /// <summary>
        /// Gets the categories by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        CategoryParentCollection GetAllPathsCategoriesByCategoryId(int categoryId);

        /// <summary>
        /// Gets one category by id. GetTrunkCategory reads a trunk category by id.
        /// </summary>
        Category GetById(int categoryId);

        /// <summary>
        /// Gets the categories.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="categoryType">Type of the category.</param>
        /// <returns></returns>
        CategoryCollection GetCategories(int siteId, CategoryType categoryType);

        /// <summary>
        /// Gets the categories by the where clause provided.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">The batch size.</param>
        /// <param name="startIndex">The start index.</param>
        /// <returns></returns>
        CategoryCollection GetCategories(int siteId, int batchSize, int startIndex);

        /// <summary>
        /// Gets the categories associated with the specified product.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <returns></returns>
        CategoryCollection GetCategoriesByProductId(int productId);

        /// <summary>
        /// Retrieves a collection of categories based on the supplied site id.
        /// </summary>
        /// <param name="siteId">The id of the site whose categories are to be retrieved.</param>
        /// <returns>A collection of the site's categories.</returns>
        CategoryCollection GetCategoriesBySiteId(int siteId);

        /// <summary>
        /// categoryType is required here. The LikeCategoryName search below takes it as nullable.
        /// </summary>
        CategoryCollection GetCategoriesBySiteIdCategoryType(int siteId, CategoryType categoryType);
        
        /// <summary>
        /// Gets the categories by site id category type like category name.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="categoryType">Type of the category.</param>
        /// <param name="productType">Type of the product.</param>
        /// <param name="selectLimit">The select limit.</param>
        /// <param name="enabled">The enabled.</param>
        /// <returns></returns>
        CategoryCollection GetCategoriesBySiteIdCategoryTypeLikeCategoryName(int siteId, string searchText, CategoryType? categoryType, ProductType? productType,int selectLimit,bool? enabled,int? vendorId);

        /// <summary>
        /// categoryType is an int? here, while the other overloads use the CategoryType enum.
        /// pageIndex comes before pageSize.
        /// </summary>
        CategoryCollection GetCategoriesBySiteIdCategoryTypePageSizePageIndex(int siteId, int pageIndex, int pageSize, int? categoryType, ProductType? productType, bool? enabled, int? vendorId);
       
        /// <summary>
        /// Gets the categories by site id like category name.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="value">The value.</param>
        /// <param name="isEnabled">If set to <c>true</c> [is enabled].</param>
        /// <returns></returns>
        CategoryCollection GetCategoriesBySiteIdLikeCategoryName(int siteId, string value, bool? isEnabled);

        /// <summary>
        /// Returns only the categories in which the vendor has products.
        /// </summary>
        CategoryCollection GetCategoriesByVendorIdProductExistence(int vendorId);

        /// <summary>
        /// Retrieves the category branch by its identity.
        /// </summary>
        /// <param name="categoryBranchId">The identity of the category branch to retrieve.</param>
        /// <returns>Returns the <c>CategoryBranch</c> object to which the id refers to.</returns>
        CategoryBranch GetCategoryBranch(int categoryBranchId);

        /// <summary>
        /// Retrieves the category branch based on the specified category and subcategory.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="subcategoryId">The subcategory id.</param>
        /// <returns></returns>
        CategoryBranch GetCategoryBranch(int categoryId, int subcategoryId);

        /// <summary>
        /// Retrieves the category branch based on the specified category and subcategory.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="subcategory">The subcategory.</param>
        /// <returns></returns>
        CategoryBranch GetCategoryBranch(Category category, Category subcategory);

        /// <summary>
        /// Returns the matrix elements of one category.
        /// </summary>
        CategoryMatrixElementCollection GetCategoryMatrixElementsByCategoryId(int categoryId);

        /// <summary>
        /// Each category has at most one parameter per ParameterType under this lookup.
        /// </summary>
        CategoryParameter GetCategoryParameter(int categoryId, ParameterType parameterType);

        CategoryParameterCollection GetCategoryParametersByCategoryId(int categoryId);

        /// <summary>
        /// Gets the category product specification type by category id spec type id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="specTypeId">The spec type id.</param>
        /// <returns></returns>
        CategorySpecificationType GetCategoryProductSpecificationTypeByCategoryIdSpecTypeId(int categoryId, int specTypeId);

        /// <summary>
        /// Get Category Spec Max Sort Id
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        int GetCategoryProductSpecificationTypeMaxSortOrder(int categoryId);

        /// <summary>
        /// One overload looks up by the association id and the other by the (categoryId, vendorId)
        /// pair.
        /// </summary>
        CategoryVendor GetCategoryVendor(int categoryVendorId);

        CategoryVendor GetCategoryVendor(int categoryId, int vendorId);

        CategoryVendorInformationCollection GetCategoryVendorInformationByCategoryId(int categoryId);

        /// <summary>
        /// Unlike the category-based overload, this one is also limited by siteId.
        /// </summary>
        CategoryVendorInformationCollection GetCategoryVendorInformationByVendorId(int siteId, int vendorId);

        /// <summary>
        /// Retrieves a collection of category vendors based on the supplied vendo id.
        /// </summary>
        /// <returns>A collection of the category vendors.</returns>
        CategoryVendorCollection GetCategoryVendors(int vendorId);

        /// <summary>
        /// Gets the child categories by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        CategoryCollection GetChildCategoriesByCategoryId(int categoryId);

		/// <summary>
		/// Gets the child categories by category id, sorting by supplied parameters.
		/// </summary>
		/// <param name="categoryId">The category id.</param>
        /// <param name="sortBy">The field by which the categories should be sorted.</param>
        /// <param name="sortOrder">The sort order: ASC or DESC.</param>
		/// <returns></returns>
		CategoryCollection GetChildCategoriesByCategoryId(int categoryId, string sortBy, string sortOrder);

        /// <summary>
        /// Gets the child categories by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="noOfCategories">The no of categories.</param>
        /// <returns></returns>
        CategoryCollection GetChildCategoriesByCategoryId(int categoryId, int noOfCategories);

        /// <summary>
        /// Gets the child categories by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        CategoryCollection GetChildCategoriesByCategoryIdProductExistence(int categoryId);

        /// <summary>
        /// Gets the child categories by category id product existence.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="noOfCategories">The no of categories.</param>
        /// <returns></returns>
        CategoryCollection GetChildCategoriesByCategoryIdProductExistence(int categoryId, int noOfCategories);

        /// <summary>
        /// Gets the categories by category id product exist sorted by display name.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="noOfCategories">The no of categories.</param>
        /// <returns></returns>
        CategoryCollection GetChildCategoriesByCategoryIdProductExistenceSortedByDisplayName(int categoryId, int noOfCategories);

        /// <summary>
        /// Gets the child categories by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        CategoryCollection GetChildCategoriesByCategoryIdProductOrVendorExistence(int categoryId);

        /// <summary>
        /// Gets the child categories by category id with product/vendor existence and a set limit.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="noOfCategories">The no of categories.</param>
        /// <returns></returns>
        CategoryCollection GetChildCategoriesByCategoryIdProductOrVendorExistence(int categoryId, int noOfCategories);

        /// <summary>
        /// Gets the child category count.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        int GetChildCategoryCount(int categoryId);

        /// <summary>
        /// numberOfItems limits how many matches are returned.
        /// </summary>
        CategoryCollection GetFilteredCategories(int siteId, string search, int numberOfItems);

        /// <summary>
        /// This overload takes a vendorId. The overload below is by siteId with row bounds.
        /// </summary>
        CategoryCollection GetLeafCategories(int vendorId);

        /// <summary>
        /// Gets the leaf categories.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        CategoryCollection GetLeafCategories(int siteId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// Gets the leaf categories without matrix B parent by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        CategoryCollection GetLeafCategoriesWithoutMatrixBParentBySiteId(int siteId);

        /// <summary>
        /// Gets the leaf categories without matrix B parent by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="productType">Type of the product.</param>
        /// <returns></returns>
        CategoryCollection GetLeafCategoriesWithoutMatrixBParentBySiteId(int siteId, ProductType productType);
        
        /// <summary>
        /// Gets the leaf categories without matrix B parent by site id search.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="value">The value.</param>
        /// <param name="productType">Type of the product.</param>
        /// <returns></returns>
        CategoryCollection GetLeafCategoriesWithoutMatrixBParentBySiteIdSearch(int siteId, string value, ProductType? productType);

        /// <summary>
        /// Gets the no of products.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="productStatus">The product status.</param>
        /// <returns></returns>
        int GetNoOfProducts(int categoryId, ProductStatus productStatus);

        /// <summary>
        /// Gets the orphaned categories by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        CategoryCollection GetOrphanedCategoriesBySiteId(int siteId);

        /// <summary>
        /// Gets the parent categories by child category id.
        /// </summary>
        /// <param name="childCategoryId">The child category id.</param>
        /// <returns></returns>
        CategoryCollection GetParentCategoriesByChildCategoryId(int childCategoryId);

        /// <summary>
        /// Gets the parent category count.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        int GetParentCategoryCount(int categoryId);

        /// <summary>
        /// Gets product categories by categoryId
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        ProductCategoryCollection GetProductCategories(int categoryId);

        ProductCategoryInformationCollection GetProductCategoryInformationByProductId(int productId);

        /// <summary>
        /// Gets the products count by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="productStatus">The product status.</param>
        /// <returns></returns>
        int GetProductsCountByCategoryId(int categoryId, ProductStatus productStatus);

        /// <summary>
        /// Gets the selected child categories.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="noOfCategories">The no of categories.</param>
        /// <returns></returns>
        CategoryCollection GetSelectedChildCategories(int categoryId, int noOfCategories);

        /// <summary>
        /// Retrieves a collection of trunk categories based on the supplied site id.
        /// </summary>
        /// <param name="siteId">The id of the site whose trunk categories are to be retrieved.</param>
        /// <returns>A collection of the site's trunk categories.</returns>
        CategoryCollection GetTrunkCategoriesBySiteId(int siteId);

		/// <summary>
		/// Retrieves a collection of trunk categories based on the site id, sorting by the supplied parameters.
		/// </summary>
		/// <param name="siteId">The id of the site whose trunk categories are to be retrieved.</param>
        /// <param name="sortBy">The field by which the categories should be sorted.</param>
        /// <param name="sortOrder">The sort order: ASC or DESC.</param>
		/// <returns>A collection of the site's trunk categories.</returns>
		CategoryCollection GetTrunkCategoriesBySiteId(int siteId, string sortBy, string sortOrder);

        /// <summary>
        /// Retrieves the trunk category based on the supplied id.
        /// </summary>
        /// <param name="categoryId">Identity of the trunk category.</param>
        /// <returns>The trunk category based on the supplied id.</returns>
        Category GetTrunkCategory(int categoryId);

        /// <summary>
        /// Determines whether [is associated category] [the specified category id].
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="subcategoryId">The subcategory id.</param>
        /// <returns>
        /// 	<c>true</c> if [is associated category] [the specified category id]; otherwise, <c>false</c>.
        /// </returns>
        bool IsAssociatedCategory(int categoryId, int subcategoryId);

        /// <summary>
        /// Determines whether the specified leafCategory has enabled vendors status.
        /// </summary>
        /// <param name="leafCategoryId">The leaf category id.</param>
        /// <returns>true/false</returns>
        bool IsEnableAssociatedVendorExist(int leafCategoryId);

        /// <summary>
        /// Determines whether the specified leafCategory has enabled products status.
        /// </summary>
        /// <param name="leafCategoryId">The leaf category id.</param>
        /// <returns>true/false</returns>
        bool IsEnabledProductsAvailable(int leafCategoryId);


        /// <summary>
        /// Determines whether [is parent category] [the specified category id].
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="subcategoryId">The subcategory id.</param>
        /// <returns>
        /// 	<c>true</c> if [is parent category] [the specified category id]; otherwise, <c>false</c>.
        /// </returns>
        bool IsParentCategory(int categoryId, int subcategoryId);

		/// <summary>
		/// Recreates the category product count for the specified site sites.
		/// </summary>
		/// <param name="siteId">The site ID.</param>
        /// <param name="batchSize">The batch size.</param>
        /// <param name="includeSearchCategories">if set to <c>true</c> [include search categories].</param>
        void RecreateCategoriesProductCount(int siteId, int batchSize,bool includeSearchCategories);

        /// <summary>
        /// Recreates the category product count contribution.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">Size of the batch.</param>
        /// <param name="includeSearchCategories">if set to <c>true</c> [include search categories].</param>
        void RecreateCategoryProductCountContribution(int siteId, int batchSize, bool includeSearchCategories);

        /// <summary>
        /// SaveCategory saves only the category. SaveCategoryInformation also saves the branch,
        /// specifications, parameters, fixed URL and metadata.
        /// </summary>
        void SaveCategory(Category category);

        /// <summary>
        /// The branch is the link between a parent and a child category.
        /// </summary>
        void SaveCategoryBranch(CategoryBranch categoryBranch);

        /// <summary>
        /// Saves the category information.
        /// </summary>
        /// <param name="parentCategoryId">The parent category id.</param>
        /// <param name="category">The category.</param>
        /// <param name="catBranch">The cat branch.</param>
        /// <param name="specificationInformationCollection">The specification information collection.</param>
        /// <param name="parameterCollection">The parameter collection.</param>
        /// <param name="fixedUrl"></param>
        /// <param name="categoryMetadata">The category metadata.</param>
        void SaveCategoryInformation(int parentCategoryId, Category category,
                                     CategoryBranch catBranch, SpecificationInformationCollection specificationInformationCollection,
                                     CategoryParameterCollection parameterCollection, FixedUrl fixedUrl,
                                     ContentMetadata categoryMetadata);

        /// <summary>
        /// Saves a single specification type for a category.
        /// </summary>
        void SaveCategorySpecificationType(CategorySpecificationType categorySpecType);

        /// <summary>
        /// Saves the category to product specification type.
        /// </summary>
        /// <param name="specificationInformationCollection">The specification information collection.</param>
        /// <param name="categoryId">The category id.</param>
        void SaveCategoryToProductSpecificationType(SpecificationInformationCollection specificationInformationCollection, int categoryId);

        /// <summary>
        /// Saves a single category-vendor association. UpdateCategoryVendorAssociations saves and
        /// deletes lists of them.
        /// </summary>
        void SaveCategoryVendor(CategoryVendor categoryVendor);
        
		/// <summary>
		/// Saves a single category parameter.
		/// </summary>
		void SaveCategoryParameter(CategoryParameter categoryParameter);

        /// <summary>
        /// contentModified is passed with the save, in the same way as in
        /// UpdateModifiedStatusOfCategories.
        /// </summary>
        void SaveProductCategory(ProductCategory productCategory, bool contentModified);

        /// <summary>
        /// Returns the direct parents of a subcategory. GetParentsHierarchy returns the ancestor
        /// chain.
        /// </summary>
        CategoryCollection GetParentCategories(int subcategoryId);

        CategoryCollection GetParentsHierarchy(int categoryId);

        ProductCategoryCollection GetProductCategoriesForProduct(int productId);

        /// <summary>
        /// This is limited to one site, unlike GetCategoriesByVendorIdProductExistence.
        /// </summary>
        CategoryCollection GetCategoriesByVendorId(int vendorId, int siteId);
        /// <summary>
        /// Sub homes are stored per site. GetSubHome also checks the siteId.
        /// </summary>
        SubHome GetSubHomebyId(int subHomeId);
        void DeleteSubHomeById(int subHomeId);
        SubHomeCollection GetSubHomesBySiteId(int siteId, string sortExpression, string sortOrder);
        SubHomeCollection GetSubHomesBySiteId(int siteId);
        void SaveSubHome(SubHome subHome);
        SubHome GetSubHome(int siteId, int subHomeId);

        //VAA-3830 VSP Listing AG Grid
        CategoryCollection GetChildCategoryHierarchy(int categoryId);

        /// <summary>
        /// Gets all enabled sub homes.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        SubHomeCollection GetEnabledSubHomesBySiteId(int siteId);

        /// <summary>
        /// The manual id parameters in these methods are strings, so the ids are passed as a single
        /// delimited list, not as ints.
        /// </summary>
        CategoryCollection GetTrunkCategoriesBySiteIdManualCategoryIds(int siteId, string manualCategoryIds);
        CategoryCollection GetCategoriesWithManualCategoryIds(int siteId, CategoryType categoryType, string manualCategoryIds);
        CategoryCollection GetChildCategoriesByCategoryIdProductExistenceSortedByDisplayNameWithManualCategoryIds(int categoryId, int noOfCategories, string manualCategories);
        CategoryCollection GetChildCategoriesByCategoryIdProductOrVendorExistenceWithCategoryIds(int categoryId, string manualCategories);
        /// <summary>
        /// vendorIds is a single string that holds several ids.
        /// </summary>
        CategoryVendorCollection GetCategoryVendorsByVendorIds(string vendorIds);
        /// <summary>
        /// siteId is nullable here, unlike in the GetLeafCategories overload with row bounds.
        /// </summary>
        CategoryCollection GetLeafCategoriesWithoutHiddenCategories(int? siteId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// Saves the guided browse entries for the given category.
        /// </summary>
        void SaveCategoryGuidedBrowses(Category category, GuidedBrowseInformationCollection guidedBrowses);

        /// <summary>
        /// This overload takes several product ids in one string. The other overload takes a single
        /// int.
        /// </summary>
        CategoryCollection GetCategoriesByProductId(string productIds);

        /// <summary>
        /// Gets the random child categories by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="noOfCategories">The no of categories.</param>
        /// <returns></returns>
        CategoryCollection GetRandomChildCategoriesByCategoryId(int categoryId, int noOfCategories);

        /// <summary>
        /// Returns the generated categories of one site.
        /// </summary>
        CategoryCollection GetGeneratedCategories(int siteId);
        /// <summary>
        /// The result is keyed by category id, built from the ids given in one string.
        /// </summary>
        Dictionary<int, Category> GetCategories(string categoryIds);

        /// <summary>
        /// limit caps how many updated categories are returned in one call.
        /// </summary>
        CategoryCollection GetUpdatedCategories(int limit);

        /// <summary>
        /// Sets the modified flag for every id in the string to the value of contentModified.
        /// </summary>
        void UpdateModifiedStatusOfCategories(string categoryIds, bool contentModified);

        /// <summary>
        /// Looks up the link for one (productId, categoryId) pair. DeleteProductCategoryById
        /// removes it by its own id.
        /// </summary>
        ProductCategory GetProductCategoryByProductIdAndCategoryId(int productId, int categoryId);

        void DeleteProductCategoryById(int productCategoryId);
    }
}
