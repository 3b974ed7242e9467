/*
 * Extends the generic IDao contract for UploadProductSpecification entities with a single
 * collection read.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface for uploaded product specification DAO.
    /// </summary>
    public interface IUploadedProductSpecificationDao : IDao<UploadProductSpecification>
    {
        /// <summary>
        /// Keyed by the uploaded product's id rather than a specification id.
        /// </summary>
        UploadedProductSpecificationCollection GetUploadedProductSpecificationCollection(int uploadedProductId);
    }
}
