using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the VendorOfficeSetup table.
    /// </summary>	
    public interface IVendorOfficeSetupDao:IDao<VendorOfficeSetup>
    {
        /// <summary>
        /// Gets collection of vendor setup information by vendor id and site id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="siteId">The site id</param>
        VendorOfficeSetupCollection GetVendorOfficeSetupsByVendorIdSiteId(int vendorId, int siteId);

        /// <summary>
        /// Deletes records in VendorOfficeSetup table for the given site Id.
        /// </summary>
        /// <param name="siteId"></param>
        void DeleteVendorOfficeSetupsBySiteId(int siteId);

        /// <summary>
        /// Gets the vendor office setups by action id.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        VendorOfficeSetupCollection GetVendorOfficeSetupsByActionIdSiteId(int actionId, int siteId);

        /// <summary>
        /// Gets the vendor office setup by vendor id, action id and site id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="actionId">The action id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        VendorOfficeSetup GetVendorOfficeSetupByVendorIdActionIdSiteId(int vendorId, int actionId, int siteId);
    }
}
