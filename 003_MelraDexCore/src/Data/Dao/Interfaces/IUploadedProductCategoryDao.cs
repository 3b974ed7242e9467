/*
 * Extends the generic IDao contract for uploaded product categories with a single collection read.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface for uploaded product category DAO.
    /// </summary>
    public interface IUploadedProductCategoryDao : IDao<UploadedProductCategory>
    {
        /// <summary>
        /// Keyed by the uploaded product's id, not by a category id.
        /// </summary>
        UploadedProductCategoryCollection GetUploadedProductCategories(int uploadedProductId);
    }
}
