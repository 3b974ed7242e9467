namespace MelraDex.Core.Services
{
    using System;
    using System.Collections.Generic;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Collections.ParameterCollections;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Dto.Sync.ProductSync;
    using MelraDex.Core.Data.Dto.Sync.RapidMasterDataSync;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;
    using MelraDex.Core.Web.Dto.TemplatesDownload;

    /// <summary>
    /// The product service interface.
    /// </summary>
    public interface IProductService
    {
        /// <summary>
        /// The delete category specification.
        /// </summary>
        /// <param name="categorySpecificationId">
        /// The category specification id.
        /// </param>
        void DeleteCategorySpecification(int categorySpecificationId);
        
        /// <summary>
        /// The delete category specification type list by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteCategorySpecificationTypeListBySiteId(int siteId);
        
        /// <summary>
        /// The delete product category list by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteProductCategoryListBySiteId(int siteId);

        /// <summary>
        /// The delete product list by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteProductListBySiteId(int siteId);

        /// <summary>
        /// The delete product parameter list by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteProductParameterListBySiteId(int siteId);

        /// <summary>
        /// The delete product vendor list by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteProductVendorListBySiteId(int siteId);

        /// <summary>
        /// The delete specification.
        /// </summary>
        /// <param name="specificationId">
        /// The specification id.
        /// </param>
        void DeleteSpecification(int specificationId);
        
        /// <summary>
        /// The delete specification list by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteSpecificationListBySiteId(int siteId);
        
        /// <summary>
        /// The delete specification type list by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteSpecificationTypeListBySiteId(int siteId);

        /// <summary>
        /// The delete uploaded product by batch id.
        /// </summary>
        /// <param name="batchId">
        /// The batch id.
        /// </param>
        void DeleteUploadedProductByBatchId(string batchId);

        /// <summary>
        /// The delete uploaded product category.
        /// </summary>
        /// <param name="uploadedProductCategoryId">
        /// The uploaded product category id.
        /// </param>
        void DeleteUploadedProductCategory(int uploadedProductCategoryId);

        /// <summary>
        /// The delete vendor parameters.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteVendorParameters(int siteId);

        /// <summary>
        /// The delete vendors.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteVendors(int siteId);

        /// <summary>
        /// The get all non paying vendors.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <returns>
        /// The <see cref="VendorCollection"/>.
        /// </returns>
        VendorCollection GetAllNonpayingVendors(int categoryId);

        /// <summary>
        /// The get category specifications.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <returns>
        /// The <see cref="CategorySpecificationTypeCollection"/>.
        /// </returns>
        CategorySpecificationTypeCollection GetCategoryProductSpecificationTypeByCategoryId(int categoryId);
        
        /// <summary>
        /// The get category specifications.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <returns>
        /// The <see cref="CategorySpecificationTypeCollection"/>.
        /// </returns>
        CategorySpecificationTypeCollection GetCategorySpecifications(int categoryId);

        /// <summary>
        /// The get filtered products.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="search">
        /// The search.
        /// </param>
        /// <param name="numberOfItems">
        /// The number of items.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetFilteredProducts(int siteId, string search, int numberOfItems);
        
        /// <summary>
        /// The get filtered vendors.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="search">
        /// The search.
        /// </param>
        /// <param name="numberOfItems">
        /// The number of items.
        /// </param>
        /// <returns>
        /// The <see cref="VendorCollection"/>.
        /// </returns>
        VendorCollection GetFilteredVendors(int siteId, string search, int numberOfItems);

        /// <summary>
        /// The get filtered vendors.
        /// </summary>
        /// <param name="siteId">
        /// The site Id.
        /// </param>
        /// <param name="search">
        /// The search.
        /// </param>
        /// <returns>
        /// Vendor Info
        /// </returns>
        VendorCollection GetFilteredVendors(int siteId, string search);

        /// <summary>
        /// The get manufacturer.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="Vendor"/>.
        /// </returns>
        Vendor GetManufacturer(int productId);
        
        /// <summary>
        /// The get modified products.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="batchSize">
        /// The batch size.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetModifiedProducts(int siteId, int batchSize);

        /// <summary>
        /// The get modified products.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="batchSize">
        /// The batch size.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetModifiedProductSpecifications(int siteId, int batchSize);
        
        /// <summary>
        /// The get non paying vendors.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="startRowIndex">
        /// The start row index.
        /// </param>
        /// <param name="endRowIndex">
        /// The end row index.
        /// </param>
        /// <param name="geoLocation">
        /// The geo location information.
        /// </param>
        /// <returns>
        /// The <see cref="VendorInformationCollection"/>.
        /// </returns>
        VendorInformationCollection GetNonpayingVendorInformation(int categoryId, int startRowIndex, int endRowIndex, GeoLocation geoLocation);
        
        /// <summary>
        /// The get non paying vendors.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="startRowIndex">
        /// The start row index.
        /// </param>
        /// <param name="endRowIndex">
        /// The end row index.
        /// </param>
        /// <returns>
        /// The <see cref="VendorCollection"/>.
        /// </returns>
        VendorCollection GetNonpayingVendors(int categoryId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// The get product.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// The <see cref="Product"/>.
        /// </returns>
        Product GetProduct(int id);

        /// <summary>
        /// The get product count by category id.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        int GetProductCountByCategoryId(int categoryId);

        /// <summary>
        /// The get product multimedia collection.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <param name="mediaUrl">
        /// The media url.
        /// </param>
        /// <returns>
        /// The <see cref="MultimediaEntryCollection"/>.
        /// </returns>
        MultimediaEntryCollection GetProductMultimediaCollection(int productId, string mediaUrl);

        /// <summary>
        /// The get product parameters by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductParameterCollection"/>.
        /// </returns>
        ProductParameterCollection GetProductParametersByProductId(int productId);

        /// <summary>
        /// The get products.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="startRowIndex">
        /// The start row index.
        /// </param>
        /// <param name="endRowIndex">
        /// The end row index.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetProducts(int siteId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// The get products.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetProducts(int siteId);

        /// <summary>
        /// The gets the products by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns>
        /// Product collection.
        /// </returns>
        ProductCollection GetProductsByCategoryId(int categoryId);

        /// <summary>
        /// The get products by category id.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="Product"/>.
        /// </returns>
        Product GetProductByCategoryId(int categoryId, int productId);

        /// <summary>
        /// The get products by site id like product name.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="isEnabled">
        /// The is enabled.
        /// </param>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="selectLimit">
        /// The select limit.
        /// </param>
        /// <param name="status">
        /// The status.
        /// </param>
        /// <param name="excludeParent">
        /// The exclude parent.
        /// </param>
        /// <param name="excludeParentChild">
        /// The exclude parent child.
        /// </param>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetProductsBySiteIdLikeProductName(int siteId, string value, bool? isEnabled, int? categoryId, int selectLimit, int? status, bool? excludeParent, bool? excludeParentChild, int? vendorId);

        /// <summary>
        /// The get products by vendor id.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetProductsByVendorId(int vendorId);
          
        /// <summary>
        /// The get products with minimize vendors.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetProductsWithMinimizeVendors(int categoryId, int vendorId);
        
        /// <summary>
        /// The get product vendor information by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductVendorInformationCollection"/>.
        /// </returns>
        ProductVendorInformationCollection GetProductVendorInformationByProductId(int productId);
        
        /// <summary>
        /// The get specification.
        /// </summary>
        /// <param name="contentType">
        /// The content type.
        /// </param>
        /// <param name="contentId">
        /// The content id.
        /// </param>
        /// <param name="specificationType">
        /// The specification type.
        /// </param>
        /// <returns>
        /// The <see cref="Specification"/>.
        /// </returns>
        Specification GetSpecification(ContentType contentType, int contentId, string specificationType);

        /// <summary>
        /// The get specification.
        /// </summary>
        /// <param name="contentType">
        /// The content type.
        /// </param>
        /// <param name="contentId">
        /// The content id.
        /// </param>
        /// <param name="specificationTypeId">
        /// The specification type.
        /// </param>
        /// <returns>
        /// The <see cref="Specification"/>.
        /// </returns>
        Specification GetSpecification(ContentType contentType, int contentId, int specificationTypeId);

        /// <summary>
        /// The get specification by specification id.
        /// </summary>
        /// <param name="specificationId">
        /// The specification id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationType"/>.
        /// </returns>
        SpecificationType GetSpecificationBySpecificationId(int specificationId);

        /// <summary>
        /// The delete archived product and its child entities.
        /// </summary>
        /// <param name="productId"></param>
        void RemoveArchivedProductandRelations(int productId);

        /// <summary>
        /// The get specification information.
        /// </summary>
        /// <param name="contentType">
        /// The content type.
        /// </param>
        /// <param name="contentId">
        /// The content id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationInformationCollection"/>.
        /// </returns>
        SpecificationInformationCollection GetSpecificationInformation(ContentType contentType, int contentId);

        /// <summary>
        /// The get specification information.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="contentType">
        /// The content type.
        /// </param>
        /// <param name="contentId">
        /// The content id.
        /// </param>
        /// <param name="specificationName">
        /// The specification Name.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationInformation"/>.
        /// </returns>
        SpecificationInformation GetSpecificationInformation(int siteId, ContentType contentType, int contentId, string specificationName);
        
        /// <summary>
        /// The get specification information.
        /// </summary>
        /// <param name="categoryIdList">
        /// The category id list.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationInformationCollection"/>.
        /// </returns>
        SpecificationInformationCollection GetSpecificationInformation(int[] categoryIdList);

        /// <summary>
        /// The get specification information.
        /// </summary>
        /// <param name="categoryIdList">
        /// The category id list.
        /// </param>
        /// <param name="contentType">
        /// The content type.
        /// </param>
        /// <param name="contentId">
        /// The content Id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationInformationCollection"/>.
        /// </returns>
        SpecificationInformationCollection GetSpecificationInformation(int[] categoryIdList, ContentType contentType, int contentId);
        
        /// <summary>
        /// The get specification information.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="contentType">
        /// The content type.
        /// </param>
        /// <param name="contentId">
        /// The content id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationInformationCollection"/>.
        /// </returns>
        SpecificationInformationCollection GetSpecificationInformation(int categoryId, ContentType contentType, int contentId);

        /// <summary>
        /// The get specifications.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetSpecifications(int siteId);
        
        /// <summary>
        /// The get specification type.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationType"/>.
        /// </returns>
        SpecificationType GetSpecificationType(int id);

        /// <summary>
        /// The get specification type by category id.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetSpecificationTypeByCategoryId(int categoryId);

        /// <summary>
        /// The get specification type by category id.
        /// </summary>
        /// <param name="categoryIds">
        /// The category ids.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetSpecificationTypeByCategoryIdsList(int[] categoryIds);

        /// <summary>
        /// The get specification type by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetSpecificationTypeBySiteId(int siteId);

        /// <summary>
        /// The get specification types.
        /// </summary>
        /// <param name="contentType">
        /// The content type.
        /// </param>
        /// <param name="contentId">
        /// The content id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetSpecificationTypes(ContentType contentType, int contentId);
        
        /// <summary>
        /// The get specification types by category id.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="fetchMatrixVisible">
        /// The fetch matrix visible.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetSpecificationTypesByCategoryId(int categoryId, bool? fetchMatrixVisible);

        /// <summary>
        /// The gets the specification types by site id page index page size.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="searchText">The search text.</param>
        /// <returns>
        /// SpecificationTypeCollection.
        /// </returns>
        SpecificationTypeCollection GetSpecificationTypesBySiteIdPageIndexPageSize(int siteId, int pageIndex, int pageSize, string searchText);

        /// <summary>
        /// The get uploaded product by batch id.
        /// </summary>
        /// <param name="batchId">
        /// The batch id.
        /// </param>
        /// <returns>
        /// The <see cref="UploadedProductCollection"/>.
        /// </returns>
        UploadedProductCollection GetUploadedProductByBatchId(string batchId);

        /// <summary>
        /// The get uploaded product categories.
        /// </summary>
        /// <param name="uploadedProductId">
        /// The uploaded product id.
        /// </param>
        /// <returns>
        /// The <see cref="UploadedProductCategoryCollection"/>.
        /// </returns>
        UploadedProductCategoryCollection GetUploadedProductCategories(int uploadedProductId);

        /// <summary>
        /// The get uploaded product information.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="UploadedProductInformationCollection"/>.
        /// </returns>
        UploadedProductInformationCollection GetUploadedProductInformation(int siteId);

        /// <summary>
        /// The get uploaded products.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="UploadedProductCollection"/>.
        /// </returns>
        UploadedProductCollection GetUploadedProducts(int siteId);
        
        /// <summary>
        /// The get uploaded product specification by uploaded product id.
        /// </summary>
        /// <param name="uploadedProductId">
        /// The uploaded product id.
        /// </param>
        /// <returns>
        /// The <see cref="UploadedProductSpecificationCollection"/>.
        /// </returns>
        UploadedProductSpecificationCollection GetUploadedProductSpecificationByUploadedProductId(int uploadedProductId);

        /// <summary>
        /// The get vendor.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="Vendor"/>.
        /// </returns>
        Vendor GetVendor(int vendorId);
        
        /// <summary>
        /// The get vendor information by category id.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="sortBy">
        /// The sort by.
        /// </param>
        /// <returns>
        /// The <see cref="VendorInformationCollection"/>.
        /// </returns>
        VendorInformationCollection GetVendorInformationByCategoryId(int categoryId, string sortBy);

        /// <summary>
        /// The get vendor information by vendor id.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="VendorInformation"/>.
        /// </returns>
        VendorInformation GetVendorInformationByVendorId(int vendorId);

        /// <summary>
        /// The get vendor parameters by vendor id.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="VendorParameterCollection"/>.
        /// </returns>
        VendorParameterCollection GetVendorParametersByVendorId(int vendorId);

        /// <summary>
        /// The get vendors.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="sortBy">
        /// The sort by.
        /// </param>
        /// <param name="sortOrder">
        /// The sort order.
        /// </param>
        /// <param name="startIndex">
        /// The start index.
        /// </param>
        /// <param name="endIndex">
        /// The end index.
        /// </param>
        /// <param name="search">
        /// The search.
        /// </param>
        /// <returns>
        /// The <see cref="VendorCollection"/>.
        /// </returns>
        VendorCollection GetVendors(int siteId, string sortBy, string sortOrder, int startIndex, int endIndex, string search);

        /// <summary>
        /// The get vendors by category id.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <returns>
        /// The <see cref="VendorCollection"/>.
        /// </returns>
        VendorCollection GetVendorsByCategoryId(int categoryId);

        /// <summary>
        /// The get vendors by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="VendorCollection"/>.
        /// </returns>
        VendorCollection GetVendorsByProductId(int productId);

        /// <summary>
        /// The get vendors by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="sortBy">
        /// The sort by.
        /// </param>
        /// <returns>
        /// The <see cref="VendorCollection"/>.
        /// </returns>
        VendorCollection GetVendorsBySiteId(int siteId, string sortBy);

        /// <summary>
        /// The get vendors by site id like vendor name.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="isEnabled">
        /// The is enabled.
        /// </param>
        /// <param name="selectLimit">
        /// The select limit.
        /// </param>
        /// <param name="parentVendorOnly">
        /// Get the parent vendor only
        /// </param>
        /// <returns>
        /// The <see cref="VendorCollection"/>.
        /// </returns>
        VendorCollection GetVendorsBySiteIdLikeVendorName(int siteId, string value, bool? isEnabled, int selectLimit, bool? parentVendorOnly);

        /// <summary>
        /// The is enable products available.
        /// </summary>
        /// <param name="productIds">
        /// The product ids.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsEnableProductsAvailable(List<int> productIds);

        /// <summary>
        /// The is matching product category type.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <param name="matrixType">
        /// The matrix type.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsMatchingProductCategoryType(int productId, MatrixType matrixType);
        
        /// <summary>
        /// The is matching product category type.
        /// </summary>
        /// <param name="productType">
        /// The product Type.
        /// </param>
        /// <param name="matrixType">
        /// The matrix type.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsMatchingProductCategoryType(ProductType productType, MatrixType matrixType);

        /// <summary>
        /// The is matching product category type.
        /// </summary>
        /// <param name="product">
        /// The product.
        /// </param>
        /// <param name="category">
        /// The category.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsMatchingProductCategoryType(Product product, Category category);
   
        /// <summary>
        ///  The save product.
        /// </summary>
        /// <param name="product">
        /// The product.
        /// </param>
        void SaveProduct(Product product);

        /// <summary>
        ///  The save product category.
        /// </summary>
        /// <param name="productCategory">
        /// The product category.
        /// </param>
        void SaveProductCategory(ProductCategory productCategory);

        /// <summary>
        /// The save product fixed url.
        /// </summary>
        /// <param name="product">
        /// The product.
        /// </param>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="url">
        /// The url.
        /// </param>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <param name="includeInSitemap">Include In Sitemap.</param>
        void SaveProductFixedUrl(Product product, int categoryId, string url, int manufacturerId, bool includeInSitemap = true);

        /// <summary>
        /// The save product tab information.
        /// </summary>
        /// <param name="productTabInformation">
        /// The product tab information.
        /// </param>
        /// <param name="fixedUrl">
        /// The fixed url.
        /// </param>
        void SaveProductTabInformation(ProductTabInformation productTabInformation, FixedUrl fixedUrl);
         
        /// <summary>
        /// The save product parameter.
        /// </summary>
        /// <param name="productParameter">
        /// The product parameter.
        /// </param>
        void SaveProductParameter(ProductParameter productParameter);
        
        /// <summary>
        /// The save specification.
        /// </summary>
        /// <param name="specification">
        /// The specification.
        /// </param>
        void SaveSpecification(Specification specification);

        /// <summary>
        /// The save specification.
        /// </summary>
        /// <param name="specification">
        /// The specification.
        /// </param>
        /// <param name="contentModified">
        /// The content Modified
        /// </param>
        void SaveSpecification(Specification specification, bool contentModified);
        
        /// <summary>
        /// The save specification type.
        /// </summary>
        /// <param name="specificationType">
        /// The specification type.
        /// </param>
        void SaveSpecificationType(SpecificationType specificationType);

        /// <summary>
        /// The save uploaded product by batch id.
        /// </summary>
        /// <param name="batchId">
        /// The batch id.
        /// </param>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="processedRecordCount">
        /// The processed record count.
        /// </param>
        void SaveUploadedProductByBatchId(string batchId, int siteId, out int processedRecordCount);

        /// <summary>
        /// The save uploaded product category.
        /// </summary>
        /// <param name="uploadedProductCategory">
        /// The uploaded product category.
        /// </param>
        void SaveUploadedProductCategory(UploadedProductCategory uploadedProductCategory);

        /// <summary>
        /// The save uploaded product information.
        /// </summary>
        /// <param name="uploadProductInformationCollection">
        /// The upload product information collection.
        /// </param>
        void SaveUploadedProductInformation(UploadedProductInformationCollection uploadProductInformationCollection);

        /// <summary>
        /// The save upload product.
        /// </summary>
        /// <param name="uploadProduct">
        /// The upload product.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        int SaveUploadProduct(UploadProduct uploadProduct);

        /// <summary>
        /// The save upload product specification.
        /// </summary>
        /// <param name="uploadProductSpecification">
        /// The upload product specification.
        /// </param>
        void SaveUploadProductSpecification(UploadProductSpecification uploadProductSpecification);

        /// <summary>
        /// The save vendor information.
        /// </summary>
        /// <param name="vendor">
        /// The vendor.
        /// </param>
        /// <param name="vendorParameterCollection">
        /// The vendor parameter collection.
        /// </param>
        /// <param name="contactInfo">
        /// The contact info.
        /// </param>
        /// <param name="url">
        /// The url.
        /// </param>
        /// <param name="fixedUrl">
        /// The fixed url.
        /// </param>
        /// <param name="specificationInformationCollection">
        /// The specification information collection.
        /// </param>
        /// <param name="enableVendor">
        /// The enable vendor.
        /// </param>
        /// <param name="changeVendorAssociatedProducts">Flag indicating whether the products of the vendor should display contact info.</param>
        /// <param name="childVendors">Child vendor list for a parent vendor</param>
        /// <param name="removedChildVendors">Remove Child vendor list for a parent vendor</param>
        void SaveVendorInformation(Vendor vendor, VendorParameterCollection vendorParameterCollection, ContactInformation contactInfo, Url url, FixedUrl fixedUrl, SpecificationInformationCollection specificationInformationCollection, bool enableVendor, bool changeVendorAssociatedProducts, string childVendors, string removedChildVendors);
     
        /// <summary>
        /// The set category parameters.
        /// </summary>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        void SetCategoryParameters(Parameters parameters, int categoryId);

        /// <summary>
        /// The set product parameters.
        /// </summary>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="productId">
        /// The product id.
        /// </param>
        void SetProductParameters(Parameters parameters, int productId);

        /// <summary>
        /// The set vendor parameters.
        /// </summary>
        /// <param name="matrixParameters">
        /// The matrix parameters.
        /// </param>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        void SetVendorParameters(Parameters matrixParameters, int vendorId);

        /// <summary>
        /// The save  Description Specification Type.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void SaveDescriptionSpecificationType(int siteId);

        /// <summary>
        /// The get specification type.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="specificationName">
        /// The specification name.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationType"/>.
        /// </returns>
        SpecificationType GetSpecificationType(int siteId, string specificationName);

        /// <summary>
        /// Disables the products without enable leaf categories.
        /// </summary>
        /// <param name="leafCategoryId"></param>
        void DisableProductsWithoutEnableLeafCategories(int leafCategoryId);

        /// <summary>
        /// The save Vendor.
        /// </summary>
        /// <param name="vendor">
        /// The vendor.
        /// </param>
        void SaveVendor(Vendor vendor);
             
        /// <summary>
        /// The save vendor parameter.
        /// </summary>
        /// <param name="vendorParameter">
        /// The vendor parameter.
        /// </param>                 
        void SaveVendorParameter(VendorParameter vendorParameter);

        /// <summary>
        /// The delete Product Vendor.
        /// </summary>
        /// <param name="productVendor">
        /// The product Vendor.
        /// </param>
        void DeleteProductVendor(ProductVendor productVendor);

        /// <summary>
        /// Gets the Product Vendor By Product Id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <returns>
        /// The <see cref="ProductVendorCollection" />.
        /// </returns>
        ProductVendorCollection GetProductVendorsByProductId(int productId);

        /// <summary>
        /// The save Product Vendor.
        /// </summary>
        /// <param name="productVendor">
        /// The product vendor.
        /// </param>
        void SaveProductVendor(ProductVendor productVendor);

        /// <summary>
        /// The save product vendor.
        /// </summary>
        /// <param name="productVendor">
        ///     The product vendor.
        /// </param>
        /// <param name="contentModified">
        ///     The content Modified
        /// </param>  
        void SaveProductVendor(ProductVendor productVendor, bool contentModified);

        /// <summary>
        /// The get Generic Product By CategoryId.
        /// </summary>
        /// <param name="categoryId">
        /// The category Id.
        /// </param>
        /// <returns>
        /// The <see cref="Product"/>.
        /// </returns>
        Product GetGenericProductByCategoryId(int categoryId);

        /// <summary>
        /// The delete Product.
        /// </summary>
        /// <param name="productId">
        /// The product Id.
        /// </param>
        void DeleteProduct(int productId);

        /// <summary>
        /// The get uploaded product by batch id.
        /// </summary>
        /// <param name="batchId">
        /// The batch id.
        /// </param>
        /// <returns>
        /// The <see cref="UploadedProductCollection"/>.
        /// </returns>
        UploadedProductCollection GetUploadedProductCollectionByBatchId(string batchId);

        /// <summary>
        /// The delete uploaded product.
        /// </summary>
        /// <param name="uploadedProduct">
        /// The uploaded Product.
        /// </param>
        void DeleteUploadedProduct(UploadProduct uploadedProduct);

        /// <summary>
        /// The Get specifications by site id.
        /// </summary>
        /// <param name="siteId">
        /// the site id
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetSpecificationTypesBySiteId(int siteId);
        
        /// <summary>
        /// The get related products.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <param name="startRowIndex">
        /// The start row index.
        /// </param>
        /// <param name="endRowIndex">
        /// The end row index.
        /// </param>
        /// <param name="partialLeadEnabled">
        /// The partial lead enabled.
        /// </param>
        /// <param name="geoLocation">
        /// The geo location information.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetRelatedProducts(int categoryId, int manufacturerId, int productId, int startRowIndex, int endRowIndex, bool? partialLeadEnabled, GeoLocation geoLocation);
        
        /// <summary>
        /// The get vendor parameter.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <param name="parameterType">
        /// The parameter type.
        /// </param>
        /// <returns>
        /// The <see cref="VendorParameter"/>.
        /// </returns>
        VendorParameter GetVendorParameter(int vendorId, ParameterType parameterType);

        /// <summary>
        /// The GetProductParameter.
        /// </summary>
        /// <param name="productId">
        /// The Product Id.
        /// </param>
        /// <param name="parameterType">
        /// The ParameterType.
        /// </param>
        /// <returns>
        /// The <see cref="ProductParameter"/>.
        /// </returns>
        ProductParameter GetProductParameter(int productId, ParameterType parameterType);

        /// <summary>
        /// The get product multimedia items.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductMultimediaItemCollection"/>.
        /// </returns>
        ProductMultimediaItemCollection GetMultimediaItems(int productId);

        /// <summary>
        /// The get product multimedia item settings.
        /// </summary>
        /// <param name="multimediaItemId">
        /// The multimedia item id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductMultimediaItemSettingCollection"/>.
        /// </returns>
        ProductMultimediaItemSettingCollection GetProductMultimediaItemSettings(int multimediaItemId);

        /// <summary>
        /// The get multimedia entries.
        /// </summary>
        /// <param name="multimediaItemCollection">
        /// The multimedia item collection.
        /// </param>
        /// <returns>
        /// The <see cref="MultimediaEntryCollection"/>.
        /// </returns>
        MultimediaEntryCollection GetMultimediaEntries(ProductMultimediaItemCollection multimediaItemCollection);

        /// <summary>
        /// The save multimedia entries.
        /// </summary>
        /// <param name="multimediaEntries">
        /// The multimedia entries.
        /// </param>
        void SaveMultimediaEntries(ICollection<MultimediaEntry> multimediaEntries);

        /// <summary>
        /// The get product multimedia item.
        /// </summary>
        /// <param name="multimediaItemId">
        /// The multimedia item id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductMultimediaItem"/>.
        /// </returns>
        ProductMultimediaItem GetProductMultimediaItem(int multimediaItemId);

        /// <summary>
        /// Delete all data for a product multimedia item.
        /// </summary>
        /// <param name="productMultimediaItemId">
        /// The product multimedia item id.
        /// </param>
        void DeleteProductMultimediaItemData(int productMultimediaItemId);

        /// <summary>
        /// The get multimedia entry collection.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="MultimediaEntryCollection"/>.
        /// </returns>
        MultimediaEntryCollection GetMultimediaEntryCollection(int productId);

        /// <summary>
        /// The lead enabled.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool LeadEnabled(int vendorId, int productId);

        /// <summary>
        /// The get related products for other vendors.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <param name="startRowIndex">
        /// The start row index.
        /// </param>
        /// <param name="endRowIndex">
        /// The end row index.
        /// </param>
        /// <param name="actionId">
        /// The action id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetRelatedProductsForOtherVendors(int categoryId, int vendorId, int startRowIndex, int endRowIndex, int actionId);

        /// <summary>
        /// The lead enabled.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool LeadEnabled(int productId);

        /// <summary>
        /// The delete product multimedia item settings by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteProductMultimediaItemSettingsBySiteId(int siteId);

        /// <summary>
        /// The delete product multimedia items.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteProductMultimediaItems(int siteId);

        /// <summary>
        /// The is all actions disable.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsAllActionsDisable(int vendorId);

        /// <summary>
        /// The get similar products requested by other users.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <param name="actionId">
        /// The action id.
        /// </param>
        /// <param name="leadIds">
        /// The lead ids.
        /// </param>
        /// <param name="numberOfProducts">
        /// The number of products.
        /// </param>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetSimilarProductsRequestedByOtherUsers(int siteId, int userId, int actionId, string leadIds, int numberOfProducts, int categoryId);

        /// <summary>
        /// The get products by other user requested list category id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="actionId">
        /// The action id.
        /// </param>
        /// <param name="productIds">
        /// The product ids.
        /// </param>
        /// <param name="numberOfProducts">
        /// The number of products.
        /// </param>
        /// <param name="leadIds">
        /// The lead ids.
        /// </param>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetProductsByOtherUserRequestedListCategoryId(int siteId, int categoryId, int actionId, string productIds, int numberOfProducts, string leadIds, int userId);

        /// <summary>
        /// The get dummy product for vendor.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="Product"/>.
        /// </returns>
        Product GetDummyProductForVendor(int vendorId);

        /// <summary>
        /// The update bulk product information.
        /// </summary>
        /// <param name="productInformationCollection">
        /// The product information collection.
        /// </param>
        void UpdateBulkProductInformation(BulkProductInformationCollection productInformationCollection);
        
        /// <summary>
        /// The get specification types by vendor id category id.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="liveProductsOnly">
        /// The live Products only.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetSpecificationTypesByVendorIdCategoryId(int vendorId, int categoryId, int siteId, bool liveProductsOnly);
        
        /// <summary>
        /// The get products by category id vendor id.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetProductsByCategoryIdVendorId(int categoryId, int vendorId, int siteId);

        /// <summary>
        /// The get all related products for other vendors.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <param name="startRowIndex">
        /// The start row index.
        /// </param>
        /// <param name="endRowIndex">
        /// The end row index.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetAllRelatedProductsForOtherVendors(int categoryId, int productId, int manufacturerId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// The get products.
        /// </summary>
        /// <param name="productIds">
        /// The product ids.
        /// </param>
        /// <param name="geoLocation">
        /// The geo location information.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetProducts(string productIds, GeoLocation geoLocation);

        /// <summary>
        /// The get product parameters.
        /// </summary>
        /// <param name="productIds">
        /// The product ids.
        /// </param>
        /// <returns>
        /// The <see cref="ProductParameterCollection"/>.
        /// </returns>
        ProductParameterCollection GetProductParameters(string productIds);

        /// <summary>
        /// The get product vendors information.
        /// </summary>
        /// <param name="productIds">
        /// The product ids.
        /// </param>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <returns>
        /// The <see cref="ProductVendorsInformationCollection"/>.
        /// </returns>
        ProductVendorsInformationCollection GetProductVendorsInformation(string productIds, GeoLocation location);

        /// <summary>
        /// The get vendor parameters.
        /// </summary>
        /// <param name="vendorIds">
        /// The vendor ids.
        /// </param>
        /// <returns>
        /// The <see cref="VendorParameterCollection"/>.
        /// </returns>
        VendorParameterCollection GetVendorParameters(string vendorIds);

        /// <summary>
        /// The get specification types not having ids.
        /// </summary>
        /// <param name="ids">
        /// The ids.
        /// </param>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetSpecificationTypesNotHavingIds(string ids, int siteId);

        /// <summary>
        /// The get model specification types by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="isLiveOnly">
        /// The is Live Only.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetModelSpecificationTypesByProductId(int productId, int siteId, bool isLiveOnly);

        /// <summary>
        /// The get specifications.
        /// </summary>
        /// <param name="productIdValues">
        /// The product id values.
        /// </param>
        /// <param name="specificationTypeIdValues">
        /// The specification type id values.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationCollection"/>.
        /// </returns>
        SpecificationCollection GetSpecifications(string productIdValues, string specificationTypeIdValues);

        /// <summary>
        /// The is all actions disable product.
        /// </summary>
        /// <param name="productId">
        /// The product Id.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsAllActionsDisableProduct(int productId);

        /// <summary>
        /// The save model.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        void SaveModel(Model model);

        /// <summary>
        /// The delete model.
        /// </summary>
        /// <param name="productModel">
        /// The product model.
        /// </param>
        void DeleteModel(Model productModel);

        /// <summary>
        /// The get product to product information by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductToProductInformationCollection"/>.
        /// </returns>
        ProductToProductInformationCollection GetProductToProductInformationByProductId(int productId);

        /// <summary>
        /// The get model information by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="ModelInformationCollection"/>.
        /// </returns>
        ModelInformationCollection GetModelInformationByProductId(int productId);

        /// <summary>
        /// The get model by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="ModelCollection"/>.
        /// </returns>
        ModelCollection GetModelByProductId(int productId);

        /// <summary>
        /// The get all model specification by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationCollection"/>.
        /// </returns>
        SpecificationCollection GetAllModelSpecificationByProductId(int productId);

        /// <summary>
        /// The get model count by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        int GetModelCountByProductId(int productId);

        /// <summary>
        /// The get model max display order by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        int GetModelMaxDisplayOrderByProductId(int productId);

        /// <summary>
        /// The get currency collection.
        /// </summary>
        /// <returns>
        /// The <see cref="CurrencyCollection"/>.
        /// </returns>
        CurrencyCollection GetCurrencyCollection();

        /// <summary>
        /// The get product vendor prices.
        /// </summary>
        /// <param name="productVendorId">
        /// The product vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductVendorPriceCollection"/>.
        /// </returns>
        ProductVendorPriceCollection GetProductVendorPrices(int productVendorId);

        /// <summary>
        /// The save product vendor price.
        /// </summary>
        /// <param name="productVendorPrice">
        /// The product vendor price.
        /// </param>
        void SaveProductVendorPrice(ProductVendorPrice productVendorPrice);

        /// <summary>
        /// The save product vendor price.
        /// </summary>
        /// <param name="productVendorPrice">
        /// The product vendor price.
        /// </param>
        /// <param name="contentModified">
        /// The content Modified.
        /// </param>
        void SaveProductVendorPrice(ProductVendorPrice productVendorPrice, bool contentModified);

        /// <summary>
        /// The get currency.
        /// </summary>
        /// <param name="currencyId">
        /// The currency id.
        /// </param>
        /// <returns>
        /// The <see cref="Currency"/>.
        /// </returns>
        Currency GetCurrency(int currencyId);

        /// <summary>
        /// The delete product vendor price by product vendor price id.
        /// </summary>
        /// <param name="productVendorPriceId">
        /// The product vendor price id.
        /// </param>
        void DeleteProductVendorPriceByProductVendorPriceId(int productVendorPriceId);

        /// <summary>
        /// The get product vendor prices by product vendor ids.
        /// </summary>
        /// <param name="productVendorIds">
        /// The product vendor ids.
        /// </param>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <returns>
        /// The <see cref="ProductVendorPriceCollection"/>.
        /// </returns>
        ProductVendorPriceCollection GetProductVendorPrices(string productVendorIds, GeoLocation location);

        /// <summary>
        /// The get missing properties.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="contentType">
        /// The contentType.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCompletenessCollection"/>.
        /// </returns>
        ProductCompletenessCollection GetProductCompleteness(int siteId, ContentType contentType);

        /// <summary>
        /// The get product completeness.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCompletenessCollection"/>.
        /// </returns>
        ProductCompletenessCollection GetProductCompleteness(int siteId);

        /// <summary>
        /// The delete product completeness by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteProductCompletenessBySiteId(int siteId);

        /// <summary>
        /// The save product completeness.
        /// </summary>
        /// <param name="productCompleteness">
        /// The product completeness.
        /// </param>
        void SaveProductCompleteness(ProductCompleteness productCompleteness);

        /// <summary>
        /// The delete product completeness by id.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        void DeleteProductCompletenessById(int id);

        /// <summary>
        /// The get product completeness.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="pageSize">
        /// The page size.
        /// </param>
        /// <param name="pageIndex">
        /// The page index.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCompletenessCollection"/>.
        /// </returns>
        ProductCompletenessCollection GetProductCompleteness(int siteId, int pageSize, int pageIndex);

        /// <summary>
        /// The get product completeness.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="contentType">
        /// The content type.
        /// </param>
        /// <param name="pageSize">
        /// The page size.
        /// </param>
        /// <param name="pageIndex">
        /// The page index.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCompletenessCollection"/>.
        /// </returns>
        ProductCompletenessCollection GetProductCompleteness(int siteId, ContentType contentType, int pageSize, int pageIndex);

        /// <summary>
        /// The search product completeness.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="contentType">
        /// The content type.
        /// </param>
        /// <param name="searchText">
        /// The search text.
        /// </param>
        /// <param name="pageSize">
        /// The page size.
        /// </param>
        /// <param name="pageIndex">
        /// The page index.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCompletenessCollection"/>.
        /// </returns>
        ProductCompletenessCollection SearchProductCompleteness(int siteId, ContentType? contentType, string searchText, int pageSize, int pageIndex);

        /// <summary>
        /// The get product completeness.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="contentType">
        /// The content type.
        /// </param>
        /// <param name="contentPropertyId">
        /// The content property id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCompleteness"/>.
        /// </returns>
        ProductCompleteness GetProductCompleteness(int siteId, ContentType contentType, int contentPropertyId);

        /// <summary>
        /// The is localized product.
        /// </summary>
        /// <param name="product">
        /// The product.
        /// </param>
        /// <param name="geoLocation">
        /// The geo location information.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsLocalizedProduct(Product product, GeoLocation geoLocation);

        /// <summary>
        /// The get product url information list.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductUrlInformationCollection"/>.
        /// </returns>
        ProductUrlInformationCollection GetProductUrlInformationList(int productId);

        /// <summary>
        /// The get product urls.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductUrlCollection"/>.
        /// </returns>
        ProductUrlCollection GetProductUrls(int productId);

        /// <summary>
        /// The get vendor tab information.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="VendorTabInformation"/>.
        /// </returns>
        VendorTabInformation GetVendorTabInformation(int vendorId, int siteId);

        /// <summary>
        /// The get product vendor prices.
        /// </summary>
        /// <param name="productVendorId">
        /// The product vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductVendorPriceCollection"/>.
        /// </returns>
        ProductVendorPriceCollection GetProductVendorPriceByProductVendorId(int productVendorId);

        /// <summary>
        /// The get child vendors.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="parentVendorId">
        /// The parent vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="VendorCollection"/>.
        /// </returns>
        VendorCollection GetChildVendorsByParentVendorId(int siteId, int parentVendorId);

        /// <summary>
        /// The save child vendors list.
        /// </summary>
        /// <param name="parentId">
        /// The parent id.
        /// </param>
        /// <param name="childVendorList">
        /// The child vendor list.
        /// </param>
        /// <param name="removedChildVendorList">
        /// The removed child vendor list.
        /// </param>
        void SaveChildVendorsList(int parentId, string childVendorList, string removedChildVendorList);

        /// <summary>
        /// The get product vendors by vendor id.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductVendorCollection"/>.
        /// </returns>
        ProductVendorCollection GetProductVendorsByVendorId(int vendorId);

        /// <summary>
        /// The get product vendors by vendor ids.
        /// </summary>
        /// <param name="vendorIds">
        /// The vendor ids.
        /// </param>
        /// <returns>
        /// The <see cref="ProductVendorCollection"/>.
        /// </returns>
        ProductVendorCollection GetProductVendorsByVendorIds(string vendorIds);

        /// <summary>
        /// The move vendor to vendor.
        /// </summary>
        /// <param name="sourceVendor">
        /// The source vendor.
        /// </param>
        /// <param name="targetVendor">
        /// The target vendor.
        /// </param>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="sourceChildVendorCollection">
        /// The source child vendor collection.
        /// </param>
        /// <param name="sourceChildVendorString">
        /// The source child vendor string.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool MoveVendorToVendor(Vendor sourceVendor, Vendor targetVendor, int siteId, VendorCollection sourceChildVendorCollection, string sourceChildVendorString);

        /// <summary>
        /// The get product url.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <returns>
        /// The <see cref="Url"/>.
        /// </returns>
        Url GetProductUrl(int productId, GeoLocation location);
                
        /// <summary>
        /// The delete product url by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteProductUrlBySiteId(int siteId);

        /// <summary>
        /// The delete product vendor price by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        void DeleteProductVendorPriceBySiteId(int siteId);

        /// <summary>
        /// The delete product vendor price by product vendor.
        /// </summary>
        /// <param name="productVendor">
        /// The product vendor.
        /// </param>
        void DeleteProductVendorPriceByProductVendor(ProductVendor productVendor);
       
        /// <summary>
        /// The get products by category id and location.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="geoLocation">
        /// The geo location information.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetProductsByCategoryId(int categoryId, GeoLocation geoLocation);

        /// <summary>
        /// The gets the country to currency by currency id.
        /// </summary>
        /// <param name="currencyId">The currency id.</param>
        /// <returns>
        /// The <see cref="CountryToCurrencyCollection"/>.
        /// </returns>
        CountryToCurrencyCollection GetCountryToCurrencyByCurrencyId(int currencyId);

        /// <summary>
        /// The gets the specifications by content type and content ids.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentIds">The content ids.</param>
        /// <returns>SpecificationCollection.</returns>
        SpecificationCollection GetSpecificationsByContentTypeAndContentIds(ContentType contentType, string contentIds);

        /// <summary>
        /// The gets the product vendors.
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        /// <returns>
        /// The <see cref="ProductVendorCollection" />.
        /// </returns>
        ProductVendorCollection GetProductVendors(string productIds);

        /// <summary>
        /// The get specification display options.
        /// </summary>
        /// <param name="showInVerticalMatrix">
        /// The show In Vertical Matrix.
        /// </param>
        /// <param name="showInComparePage">
        /// The show In Compare Page.
        /// </param>
        /// <param name="showInProductDetail">
        /// The show In Product Detail.
        /// </param>
        /// <param name="showInVendorDetail">
        /// The show In Vendor Detail.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        int GetSpecificationDisplayOptions(bool showInVerticalMatrix, bool showInComparePage, bool showInProductDetail, bool showInVendorDetail);

        /// <summary>
        /// The get admin product vendor information by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductVendorInformationCollection"/>.
        /// </returns>
        ProductVendorInformationCollection GetAdminProductVendorInformationByProductId(int productId);

        /// <summary>
        /// The get missing products for category.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <param name="startIndex">
        /// The start index.
        /// </param>
        /// <param name="endIndex">
        /// The end index.
        /// </param>
        /// <param name="sortBy">
        /// The sort by.
        /// </param>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <param name="filterVendorIds">
        /// The filter vendor ids.
        /// </param>
        /// <param name="sortBySpecificationTypeId">
        /// The sort by specification type id.
        /// </param>
        /// <param name="productIds">
        /// The product ids.
        /// </param>
        /// <param name="sortOrderBy">
        /// The sort Order By.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetMissingProductsForCategory(
            int categoryId,
            int? vendorId,
            int startIndex,
            int endIndex,
            string sortBy,
            GeoLocation location,
            string filterVendorIds,
            int sortBySpecificationTypeId,
            string productIds,
            string sortOrderBy);

        /// <summary>
        /// The get searched products.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="search">
        /// The search.
        /// </param>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <param name="startIndex">
        /// The start index.
        /// </param>
        /// <param name="endIndex">
        /// The end index.
        /// </param>
        /// <param name="sortBy">
        /// The sort by.
        /// </param>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <param name="filterVendorIds">
        /// the filterVendorIds.
        /// </param>
        /// <param name="sortBySpecificationTypeId">
        /// the sortBySpecificationTypeId.
        /// </param>
        /// <param name="sortOrderBy">
        /// The sort Order By.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetSearchedProducts(int siteId, string search, int categoryId, int? vendorId, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds, int sortBySpecificationTypeId, string sortOrderBy);

        /// <summary>
        /// The get unindexed products with paging.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="startIndex">
        /// The start index.
        /// </param>
        /// <param name="endIndex">
        /// The end index.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetUnindexedProductsWithPaging(int siteId, int startIndex, int endIndex);

        /// <summary>
        /// The get product display status list by product id.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductDisplayStatusCollection"/>.
        /// </returns>
        ProductDisplayStatusCollection GetProductDisplayStatusListByProductId(int productId);

        /// <summary>
        /// The get product display status list by site id.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="ProductDisplayStatusCollection"/>.
        /// </returns>
        ProductDisplayStatusCollection GetProductDisplayStatusListBySiteId(int siteId);

        /// <summary>
        /// The delete product display status.
        /// </summary>
        /// <param name="productDisplayStatus">
        /// The product display status.
        /// </param>
        void DeleteProductDisplayStatus(ProductDisplayStatus productDisplayStatus);

        /// <summary>
        /// The delete product display status.
        /// </summary>
        /// <param name="productDisplayStatusId">
        /// The product Display Status Id.
        /// </param>
        void DeleteProductDisplayStatusById(int productDisplayStatusId);

        /// <summary>
        /// The save product display status.
        /// </summary>
        /// <param name="productDisplayStatus">
        /// The product display status.
        /// </param>
        void SaveProductDisplayStatus(ProductDisplayStatus productDisplayStatus);

        /// <summary>
        /// The save product display status list.
        /// </summary>
        /// <param name="product">
        /// The product.
        /// </param>
        /// <param name="productDisplayStatusList">
        /// The product display status list.
        /// </param>
        void SaveProductDisplayStatusList(Product product, ProductDisplayStatusCollection productDisplayStatusList);
        
        /// <summary>
        /// Updates the product completeness.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="modifiedSince">
        /// The last date of specification modified.
        /// </param>
        /// <param name="startIndex">
        /// The start index.
        /// </param>
        /// <param name="endIndex">
        /// The end index.
        /// </param>
        void UpdateProductCompleteness(int siteId, DateTime modifiedSince, int startIndex, int endIndex);

        /// <summary>
        /// The get product counts.
        /// </summary>
        /// <param name="isAllProductsReport">
        /// The is all products report.
        /// </param>
        /// <param name="vendor">
        /// The vendor.
        /// </param>
        /// <returns>
        /// The <see cref="int "/>.
        /// </returns>
        int GetProductCounts(bool isAllProductsReport, Vendor vendor);

        /// <summary>
        /// The create excel file.
        /// </summary>
        /// <param name="excelDownloadInformation">excelDownloadInformation.</param>
        /// <param name="batchSize">Maximum number of products shown for each category.</param>
        /// <returns>
        /// The <see cref="string "/>.
        /// </returns>
        string SaveExcelFileToBeDownloaded(ExcelDownloadInformation excelDownloadInformation, int batchSize);

        /// <summary>
        /// The get product count by vendor id.
        /// </summary>
        /// <param name="vendorId">VendorId.</param>
        /// <param name="productStatus">productStatus.</param>
        /// <returns>
        /// The <see cref="int"/> products count.
        /// </returns>
        int GetProductCountByVendorId(int vendorId, ProductStatus productStatus);

        /// <summary>
        /// The get product count by category id.
        /// </summary>
        /// <param name="categoryId">The CategoryId.</param>
        /// <param name="productStatus">The productStatus.</param>
        /// <returns>
        /// The <see cref="int"/> products count.
        /// </returns>
        int GetAllProductCountByCategoryId(int categoryId, ProductStatus productStatus);

        /// <summary>
        /// Updates all products associated with source vendor with target vendor product and deletes the source vendor.
        /// 1) Do nothing for source vendor products with no target vendor product in all categories
        /// 2) Delete duplicate product vendor associations for target vendor
        /// 3) Update all product vendor associations from source vendor to target vendor that targer vendor product does not exist.
        /// 4) Delete a source vendor.
        /// </summary>
        /// <param name="targetVendorId">
        /// The target vendor id.
        /// </param>
        /// <param name="sourceVendorId">
        /// The source vendor id.
        /// </param>
        void UpdateVendorProducts(int targetVendorId, int sourceVendorId);

        /// <summary>
        /// Gets the common seller vendor products for target vendor.
        /// </summary>
        /// <param name="targetVendorId">The target vendor id.</param>
        /// <param name="sourceVendorId">The source vendor id.</param>
        /// <returns>
        /// The <see cref="ProductVendorCollection" />.
        /// </returns>
        ProductVendorCollection GetCommonSellerVendorProductsForTargetVendor(int targetVendorId, int sourceVendorId);

        /// <summary>
        /// Gets the common seller vendor products for source vendor.
        /// </summary>
        /// <param name="targetVendorId">The target vendor id.</param>
        /// <param name="sourceVendorId">The source vendor id.</param>
        /// <returns>
        /// The <see cref="ProductVendorCollection" />.
        /// </returns>
        ProductVendorCollection GetCommonSellerVendorProductsForSourceVendor(int targetVendorId, int sourceVendorId);

        /// <summary>
        /// Deletes all vendor currency locations by site identifier list.
        /// </summary>
        /// <param name="siteId">The site identifier.</param>
        void DeleteVendorCurrencyLocationBySiteIdList(int siteId);

        /// <summary>
        /// The create excel file.
        /// </summary>
        /// <param name="excelDownloadInformation">excelDownloadInformation.</param>
        /// <returns>
        /// The <see cref="string "/>.
        /// </returns>
        string CreateProductExcelReport(ExcelDownloadInformation excelDownloadInformation);

        /// <summary>
        /// Updates the search content modified products by category.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        void UpdateSearchContentModifiedProductsByCategory(int categoryId);

        /// <summary>
        /// Updates the search content modified products by vendor.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        void UpdateSearchContentModifiedProductsByVendor(int vendorId);

        /// <summary>
        /// Updates the search content modified products by search option.
        /// </summary>
        /// <param name="searchOptionId">The search option id.</param>
        void UpdateSearchContentModifiedProductsBySearchOption(int searchOptionId);

        /// <summary>
        /// The get category live product count.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        int GetCategoryLiveProductCount(int categoryId);

        /// <summary>
        /// The get product vendor relations.
        /// </summary>
        /// <param name="productIds">
        /// The product ids.
        /// </param>
        /// <returns>
        /// The <see cref="ProductVendorCollection"/>.
        /// </returns>
        ProductVendorCollection GetManufacturers(string productIds);

        /// <summary>
        /// The get vendors.
        /// </summary>
        /// <param name="vendorIds">
        /// The vendor ids.
        /// </param>
        /// <returns>
        /// The <see cref="Dictionary"/>.
        /// </returns>
        Dictionary<int, Vendor> GetVendors(string vendorIds);

        /// <summary>
        /// Saves the product metadata.
        /// </summary>
        /// <param name="contentMetadata">
        /// The content metadata.
        /// </param>
        /// <param name="product">
        /// The product.
        /// </param>
        void SaveProductMetadata(ContentMetadata contentMetadata, Product product);

        /// <summary>
        /// Saves the vendor metadata.
        /// </summary>
        /// <param name="contentMetadata">
        /// The content metadata.
        /// </param>
        /// <param name="vendor">
        /// The vendor.
        /// </param>
        void SaveVendorMetadata(ContentMetadata contentMetadata, Vendor vendor);

        /// <summary>
        /// Associates all vendor products to an article.
        /// </summary>
        /// <param name="contentToContent">
        /// The content to content association.
        /// </param>
        /// <param name="batchSize">
        /// The batch size.
        /// </param>
        void AssociateVendorAllProductsToArticle(ContentToContent contentToContent, int batchSize);

        /// <summary>
        /// Gets the parent product to product association.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <returns>
        /// The <see cref="ProductToProductCollection" />.
        /// </returns>
        ProductToProductCollection GetParentProductAssociations(int productId);

        /// <summary>
        /// Gets the parent products.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <returns>
        /// The <see cref="ProductCollection" />.
        /// </returns>
        ProductCollection GetParentProducts(int productId);

        /// <summary>
        /// The get product compression groups.
        /// </summary>
        /// <param name="productIds">
        /// The product ids.
        /// </param>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <returns>
        /// The <see cref="Dictionary"/>.
        /// </returns>
        Dictionary<int, ProductCompressionGroupInformationCollection> GetProductCompressionGroups(string productIds, GeoLocation location);

        /// <summary>
        /// The get common specifications.
        /// </summary>
        /// <param name="productIds">
        /// The product ids.
        /// </param>
        /// <param name="productCount">
        /// The product count.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationCollection"/>.
        /// </returns>
        SpecificationCollection GetCommonSpecifications(string productIds, int productCount);

        /// <summary>
        /// The get common specification information.
        /// </summary>
        /// <param name="productIds">
        /// The product ids.
        /// </param>
        /// <param name="productCount">
        /// The product count.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationInformationCollection"/>.
        /// </returns>
        SpecificationInformationCollection GetCommonSpecificationInformation(string productIds, int productCount);

        /// <summary>
        /// The save product to product list.
        /// </summary>
        /// <param name="parentProductId">
        /// The parent product id.
        /// </param>
        /// <param name="productCollection">
        /// The product collection.
        /// </param>
        void SaveProductToProductList(int parentProductId, ProductCollection productCollection);

        /// <summary>
        /// The get child products for compression group.
        /// </summary>
        /// <param name="parentProductId">
        /// The parent product id.
        /// </param>
        /// <param name="compressionGroupId">
        /// The compression group id.
        /// </param>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetChildProductsForCompressionGroup(int parentProductId, int compressionGroupId, GeoLocation location);

        /// <summary>
        /// The get child products for compression group category.
        /// </summary>
        /// <param name="parentProductId">
        /// The parent product id.
        /// </param>
        /// <param name="compressionGroupId">
        /// The compression group id.
        /// </param>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <returns>
        /// The <see cref="ProductCollection"/>.
        /// </returns>
        ProductCollection GetChildProductsForCompressionGroupCategory(int parentProductId, int compressionGroupId, int categoryId, GeoLocation location);

        /// <summary>
        /// The is associate to product compression.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsAssociateToProductCompression(int productId);

        /// <summary>
        /// The add default compression group to product.
        /// </summary>
        /// <param name="productCollection">
        /// The product collection.
        /// </param>
        void AddDefaultCompressionGroupToProduct(ProductCollection productCollection);

        /// <summary>
        /// The get public vendors by category id.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <returns>
        /// The <see cref="VendorCollection"/>.
        /// </returns>
        VendorCollection GetPublicVendorsByCategoryId(int categoryId);

        /// <summary>
        /// The get vendor information.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <param name="geoLocation">
        /// The geo location information.
        /// </param>
        /// <returns>
        /// The <see cref="VendorInformation"/>.
        /// </returns>
        VendorInformation GetVendorInformation(int vendorId, GeoLocation geoLocation);

        /// <summary>
        /// The get compression group information.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <param name="childProductIds">
        /// The child product ids.
        /// </param>
        /// <returns>
        /// The <see cref="CompressionGroupInformationCollection"/>.
        /// </returns>
        CompressionGroupInformationCollection GetCompressionGroupInformation(int categoryId, int productId, string childProductIds);

        /// <summary>
        /// The get count of none paying vendors.
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        int GetNonePayingVendorCount(int categoryId);

        /// <summary>
        /// The get child vendors by parent vendors.
        /// </summary>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <param name="parentVendorIds">
        /// The parent vendor ids.
        /// </param>
        /// <returns>
        /// The <see cref="Dictionary"/>.
        /// </returns>
        Dictionary<int, VendorCollection> GetChildVendorsByParentVendors(int siteId, string parentVendorIds);

        /// <summary>
        /// Gets product seo tag.
        /// </summary>
        /// <param name="productid">The product id.</param>
        /// <param name="categoryId">The category Id.</param>
        /// <returns>The <see cref="string" />.</returns>
        string GetProductSeoTagContent(int productid, int categoryId);

        /// <summary>
        /// Gets product by catalog number.
        /// </summary>
        /// <param name="catalogNumber">
        /// The catalogNumber.
        /// </param>
        /// <param name="siteId">
        /// The site id.
        /// </param>
        /// <returns>
        /// The <see cref="Product"/>.
        /// </returns>
        Product GetProductByCatalogNumber(string catalogNumber, int siteId);

        /// <summary>
        /// Get specification list.
        /// </summary>
        /// <param name="lastBatchTimeStamp">The last batch time stamp.</param>
        /// <param name="specTypeIds">The spec type ids.</param>
        /// <param name="startIndex">The start Index.</param>
        /// <param name="endIndex">The end Index.</param>
        /// <returns>The <see cref="SpecificationCollection" />.</returns>
        SpecificationCollection GetNewSpecificationList(DateTime lastBatchTimeStamp, string specTypeIds, int startIndex, int endIndex);

        /// <summary>
        /// The Products Count by Vendor Id.
        /// </summary>
        /// <param name="productId">The product Id.</param>
        /// <param name="vendorId">The vendor Id.</param>
        /// <returns>The <see cref="int"/>.</returns>
        int GetProductsCountByVendorId(string productId, int vendorId);

        /// <summary>
        /// Updates the product content modified by product vendor price.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByProductVendorPrice(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by product vendor.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByProductVendor(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by product.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByProduct(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by product search option.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByProductSearchOption(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by product category.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByProductCategory(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by model.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByModel(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by product to product.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByProductToProduct(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by product to URL.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByProductToUrl(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by compression group.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByCompressionGroup(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by the multimedia item.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByMultimediaItem(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by the Product Parameter.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByProductParameter(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by the Product Article.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByProductArticle(DateTime? taskLastRunDate);

        /// <summary>
        /// Updates the product content modified by the multimedia setting.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        void UpdateProductContentModifiedByMultimediaSetting(DateTime? taskLastRunDate);

        /// <summary>
        /// Gets set of Product IDs to be archived
        /// </summary>
        /// <param name="lastProcessedProductId">The last processed product id.</param>
        /// <param name="productLimit">Maximum Product Limit to archive</param>
        /// <param name="vendorsWithMasterTargets">Vendors with master targets config</param>
        /// <param name="lastProductId">The last product id.</param>
        /// <returns>product Id list</returns>
        List<int> GetArchivingProductIdsList(int lastProcessedProductId,int productLimit, string vendorsWithMasterTargets, out int lastProductId);


        /// <summary>
        /// Gets set of<see cref="Product"/>  Ids to be synced to MongoDB
        /// </summary>
        /// <param name="batchSize">The batchSize.</param>
        List<int> GetUpdatedProductIdsForMongoSync(int batchSize);

        /// <summary>
        /// Gets product hierarchy for sync Service
        /// </summary>
        /// <param name="productId">The productId.</param>
        /// <returns>
        /// The <see cref="ProductSyncDto"/> object hierarchy
        /// </returns>
        ProductSyncDto GetProductHierarchyForSyncService(int productId);

        /// <summary>
        /// Updates product ContentModified status for sent product in queue
        /// </summary>
        /// <param name="productIds">
        /// Comma separated product Ids
        /// </param>
        /// <param name="contentModified">
        /// Product Content Modified
        /// </param>
        void UpdateProductContentModifiedStatus(string productIds, bool contentModified);

        /// <summary>
        /// Resets product ContentModified status for Non Archivable products
        /// </summary>
        void ResetNonArchivableProducts();

        /// <summary>
        /// Gets SpecificationValue by specific spec when we pass set of products
        /// </summary>
        /// <param name="productIds">
        /// Comma seperated productIds
        /// </param>
        /// <param name="specificationType">
        /// specification type
        /// </param>
        /// <param name="siteId">
        /// current site id
        /// </param>
        /// <returns>
        /// The dictionary <see cref="Dictionary"/>.
        /// </returns>
        Dictionary<int, Specification> GetSpecificationsBySpecificationType(string productIds, string specificationType,
            int siteId);

        /// <summary>
        /// Gets Modified Spec typpes to sync
        /// </summary>
        /// <param name="limit">
        /// limit of specification type to be sent
        /// </param>
        /// <returns>
        /// The specification type collection <see cref="SpecificationTypeCollection"/>.
        /// </returns>
        SpecificationTypeCollection GetUpdatedSpecificationTypes(int limit);

        /// <summary>
        /// Gets the Currency Updated for Sync to Mongo
        /// </summary>
        /// <param name="limit">
        /// number of currency to be synced
        /// </param>
        /// <returns>
        /// The currency collection <see cref="CurrencyCollection"/>.
        /// </returns>
        CurrencyCollection GetUpdatedCurrencies(int limit);

        /// <summary>
        /// Gets the hierarchy of the passed vendor settings template
        /// </summary>
        /// <param name="vendorSettingTemplateId">
        /// gets the specific VendorSettingsTemplate
        /// </param>
        /// <returns>
        /// The VendorSettingsTemplateHierarchy <see cref="VendorSettingTemplateSyncDto"/>.
        /// </returns>
        VendorSettingTemplateSyncDto GetPopulatedVendorSettingTemplateHierarchy(int vendorSettingTemplateId);

        /// <summary>
        /// Gets the Modified set of vendor settings template
        /// </summary>
        /// <param name="batchSize">
        /// batch size
        /// </param>
        /// <returns>
        /// The vendor settings template ids.
        /// </returns>
        List<int> GetModifiedVendorSettingsTemplateIds(int batchSize);

        /// <summary>
        /// Updates the sent vendorSettingsTemplateIds
        /// </summary>
        /// <param name="vendorSettingsTemplateIds">
        /// set of vendorSettingsTemplateIds
        /// </param>
        /// <param name="contentModified">
        /// Product Content Modified
        /// </param>
        void UpdateStatusOfSyncedVendorSettingsTemplates(string vendorSettingsTemplateIds, bool contentModified);

        /// <summary>
        /// Updates the sent currency Ids
        /// </summary>
        /// <param name="currencyIds">
        /// set of currencyIds
        /// </param>
        /// <param name="contentModified">
        /// Currency Content Modified
        /// </param>
        void UpdateStatusOfSyncedCurrencies(string currencyIds, bool contentModified);

        /// <summary>
        /// Updates the sent specTypeIds
        /// </summary>
        /// <param name="specTypeIds">
        /// set of specificationTypeIds
        /// </param>
        /// <param name="contentModified">
        /// Specification Content Modified
        /// </param>
        void UpdateModifiedStatusOfSpecificationTypes(string specTypeIds, bool contentModified);

        /// <summary>
        /// The change product update status.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <param name="searchContentModified">
        /// Gets or sets a value indicating whether to update search content.
        /// </param>
        /// <param name="contentModified">
        /// Gets or sets a value indicating whether to sync content.
        /// </param>
        /// <param name="enabled">
        /// Gets or sets a value indicating whether to enabled.
        /// </param>
        /// <param name="archived">
        /// Gets or sets a value indicating whether archived.
        /// </param>
        void ChangeProductUpdateStatuses(int productId, bool searchContentModified, bool contentModified, bool enabled, bool archived);

        /// <summary>
        /// Saves product object to DB 
        /// </summary>
        /// <param name="product"> poduct entity </param>
        ///<param name="contentModified">content modified value</param>
        void ProductSave(Product product, bool contentModified);

        /// <summary>
        /// Gets the modified vendor currency locations.
        /// </summary>
        /// <param name="batchSize">Size of the batch.</param>
        /// <returns>
        ///  vendor currency locations collection <see cref="VendorCurrencyLocationCollection"/>.
        /// </returns>
        VendorCurrencyLocationCollection GetUpdatedVendorCurrencyLocations(int batchSize);

        /// <summary>
        /// Updates the vendor currency location modified flag for the sent identifiers.
        /// </summary>
        /// <param name="vendorCurrencyLocationIds">The vendor currency location ids.</param>
        /// <param name="contentModified">if set to <c>true</c> [content modified].</param>
        void UpdateModifiedStatusOfVendorCurrencyLocations(string vendorCurrencyLocationIds, bool contentModified);

        /// <summary>
        /// Gets specification by id
        /// </summary>
        /// <param name="specId">
        /// spec Id
        /// </param>
        /// <returns>
        /// specification <see cref="Specification"/>
        /// </returns>
        Specification GetSpecificationById(int specId);

        /// <summary>
        /// Returns flag to check whether any pending sync for vendor or associated products.
        /// </summary>
        /// <param name="vendorId">
        /// Vendor Id
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsSyncPending(int vendorId);

        /// <summary>
        /// Updates the specification value by specification ID
        /// </summary>
        /// <param name="specificationId">The specification ID.</param>
        /// <param name="specification">The specification.</param>
        /// <returns>
        /// 1 - Row updated successfully.
        /// 0 - No rows were updated as there is no matching records
        /// </returns>
        int UpdateSpecificationValueBySpecificationId(int specificationId, string specification);      

        /// <summary>
        /// Save <see cref="ProductTrackingInfo"/> for Product tracking
        /// </summary>
        /// <param name="trackingInfo">
        /// The Tracking information
        /// </param>
        void SaveProductTrackingInfo(ProductTrackingInfo trackingInfo);
        
        /// <summary>
        /// The questionnaire lead enabled.
        /// </summary>
        /// <param name="vendorId">
        /// The vendor id.
        /// </param>
        /// <param name="productId">
        /// The product id.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool QuestionnaireLeadEnabled(int vendorId, int productId);
    }
}
