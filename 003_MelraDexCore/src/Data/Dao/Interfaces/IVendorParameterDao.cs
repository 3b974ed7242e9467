using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using AutoMapper;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
	/// Data Access Layer that manages records in the VendorParameter table.
	/// </summary>	
    public interface IVendorParameterDao : IDao<VendorParameter>
    {
        /// <summary>
        /// Gets all parameters for vendor.
        /// </summary>
        /// <param name="vendorId">The queryType id.</param>
        /// <returns>Collection of vendor parameters.</returns>
        VendorParameterCollection GetVendorParametersByVendorId(int vendorId);

        /// <summary>
        /// Deletes the vendor parameters.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        [ClearCache(false)]
        void DeleteVendorParameters(int siteId);

        /// <summary>
        /// Gets the vendor parameter by vendor id parameter type.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <returns></returns>
        VendorParameter GetVendorParameterByVendorIdParameterType(int vendorId, ParameterType parameterType);

        /// <summary>
        /// Gets the vendor parameter by parameter type.
        /// </summary>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <returns></returns>
        VendorParameterCollection GetVendorParameterByParameterType(ParameterType parameterType);

        /// <summary>
        /// Gets the vendor parameters.
        /// </summary>
        /// <param name="vendorIds">The vendor ids.</param>
        /// <returns></returns>
        VendorParameterCollection GetVendorParameters(string vendorIds);

        /// <summary>
        /// Gets the vendor parameters for product list.
        /// </summary>
        /// <param name="productListCsv">The product list CSV.</param>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <returns></returns>
        VendorParameterCollection GetVendorParametersForProductList(string productListCsv, ParameterType parameterType);

        /// <summary>
        /// Gets the tracking scripts for products.
        /// </summary>
        /// <param name="productIdListCsv">The product id list CSV.</param>
        /// <returns></returns>
        VendorParameterCollection GetVendorTrackingScriptsForProducts(string productIdListCsv);

        /// <summary>
        /// Gets the tracking scripts for category.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        VendorParameterCollection GetVendorTrackingScriptsForCategory(int categoryId);

        /// <summary>
        /// Gets the vendor tracking scripts for model.
        /// </summary>
        /// <param name="modelId">The model id.</param>
        /// <returns></returns>
        VendorParameterCollection GetVendorTrackingScriptsForModel(int modelId);
    }		 
}
