/*
 * Declares the archived-product contract: saving a product with its categories and vendors, paged
 * search, lookup, and a restore cycle of batched ids, removal, error status and re-archiving from
 * sync DTOs.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dto.Sync.ProductSync;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services.Interfaces
{
    public interface IArchivedProductService
    {       
        void SaveArchivedProduct(ArchivedProduct archivedProduct);
        ArchivedProductCollection GetArchivedProducts(int vendorId, string catalogNumber, string productName, int productId,
                                                      int categoryId, int startIndex, int endIndex, int siteId);
        ArchivedProduct GetArchivedProduct(int id);
        void SaveArchivedProductCategories(ProductCategoryCollection productCategories, int archivedProductId);            
        List<int> GetProductIdsToBeRestored(int batchSize);
        void RemoveArchivedProduct(int productId);       
        /// <summary>
        /// Takes the affected product ids as one string, not as the List&lt;int&gt; that
        /// GetProductIdsToBeRestored returns, so callers must build that string themselves.
        /// </summary>
        void ChangeStatusOfFailedProducts(string productIds, bool isErrorStatus);
        void ReArchiveProducts(List<ProductSyncDto> reArchivingProductDtos);
        ArchivedProduct GetArchivedProductByProductId(int productId);       
       
        void SaveArchivedProductVendors(List<ProductVendor> productVendors, int archivedProductId);
    }
}
