using System.Web.Security;
using System.Data.Common;
using System.Xml.Xsl;
using System.Security.Principal;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dto.Sync.ProductSync;

namespace MelraDex.Core.Services.Interfaces
{
    /// <summary>
    /// The service interface used to manage synchronizing for ProductSync entities.
    /// </summary>
    public interface IProductSyncService
    {
        /// <summary>
        /// Saves the product.
        /// </summary>
        /// <param name="productEntityDto">The product entity dto.</param>
        /// <param name="productContentModifiedStatus">By default false. In case of restore product this is required to be set true for the new product's content modified status to be true</param>
        void SaveProduct(ProductRestoreEntityDto productEntityDto, bool productContentModifiedStatus = false);
    }
}
