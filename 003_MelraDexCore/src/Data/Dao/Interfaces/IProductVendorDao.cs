/*
 * Links products to vendors. It reads by product, by vendor, by id strings or by both ids, saves
 * with an explicit content-modified flag, and runs vendor-wide updates. The site delete, the
 * enabled-status update and the transfer between vendors carry ClearCache(false).
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductVendorDao : IDao<Entities.ProductVendor>
	{
		ProductVendorCollection GetProductVendorsByProductId(int productId);
		void SaveWithContentModifiedStatus(ProductVendor productVendor, bool contentModified);
		[ClearCache(false)]
		void DeleteProductVendorListBySiteId(int siteId);
		Entities.ProductVendor GetProductVendor(int productId, int vendorId);
		ProductVendorCollection GetProductVendors(string productIds);
		Collections.ProductVendorCollection GetProductVendorsByVendorId(int vendorId);
		Collections.ProductVendorCollection GetProductVendorsByVendorIds(string vendorIds);
		Dictionary<int, ProductVendorCollection> GetProductVendorsForProducts(string productIds);
		/// <summary>
		/// batchSize accepts null here and in GetProductVendorByVendorIdBatchSize.
		/// </summary>
		[ClearCache(false)]
		void UpdateProductEnabledStatusByVendor(int vendorId, bool vendorStatus, int? batchSize);
		/// <summary>
		/// targetVendorId comes before sourceVendorId here and in the two common-seller reads
		/// below; both are int, so a swap still compiles.
		/// </summary>
		[ClearCache(false)]
		void UpdateVendorProducts(int targetVendorId, int sourceVendorId);

        ProductVendorCollection GetCommonSellerVendorProductsForTargetVendor(int targetVendorId, int sourceVendorId);

        ProductVendorCollection GetCommonSellerVendorProductsForSourceVendor(int targetVendorId, int sourceVendorId);
		ProductVendorCollection GetManufacturers(string productIds);
		ProductVendorCollection GetProductVendorByVendorIdBatchSize(int vendorId, bool enabledStatus, int? batchSize);
		void UpdateProductContentModified(DateTime? taskLastRunDate);
	}
}
