using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface for uploaded product DAO.
    /// </summary>
    public interface IUploadedProductDao : IDao<UploadProduct>
    {
        /// <summary>
        /// Gets the uploaded product collection.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns>product collection</returns>
        UploadedProductCollection GetUploadedProductCollection(int siteId);
        
        /// <summary>
        /// Gets the uploaded product collection by batch id.
        /// </summary>
        /// <param name="batchId">The batch id.</param>
        /// <returns>uploaded product collection.</returns>
        UploadedProductCollection GetUploadedProductCollectionByBatchId(string batchId);
    }
}
