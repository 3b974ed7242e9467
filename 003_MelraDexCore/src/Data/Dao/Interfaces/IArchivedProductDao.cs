using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for archived products and their restore queue.
    /// </summary>
    public interface IArchivedProductDao : IDao<ArchivedProduct>
    {
        /// <summary>
        /// Gets the productIds to be restored.
        /// </summary>
        /// <param name="batchSize">The batch size.</param>
        List<int> GetProductIdsToBeRestored(int batchSize);

        /// <summary>
        /// Removes the archived product.
        /// </summary>
        /// <param name="productId">The product id.</param>
        void RemoveArchivedProduct(int productId);

        /// <summary>
        /// Changes the status of failed products.
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        /// <param name="isErrorStatus">if set to <c>true</c> [is error status].</param>
        void ChangeStatusOfFailedProducts(string productIds, bool isErrorStatus);

        /// <summary>
        /// Gets the archived products.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="catalogNumber">The catalog number.</param>
        /// <param name="productName">Name of the product.</param>
        /// <param name="productId">The product id.</param>
        /// <param name="categoryId">The category id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="siteId">The site id.</param>
        ArchivedProductCollection GetArchivedProducts(int vendorId, string catalogNumber, string productName, int productId, int categoryId, int startIndex, int endIndex, int siteId);

        /// <summary>
        /// Gets the archived product by product id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        ArchivedProduct GetArchivedProductByProductId(int productId);
    }
}
