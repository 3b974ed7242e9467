/*
 * Manages links between admin users and vendors: it reads them by user, by vendor, by user and
 * vendor together, or by vendor and role, and deletes them by user or by link id.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IAdminUserToVendorDao : IDao<AdminUserToVendor>
    {
        void DeleteAdminUserByUserId(int userId);

        /// <summary>
        /// Even for one user and vendor pair the result is a collection, not a single link.
        /// </summary>
        AdminUserToVendorCollection GetAdminUserVendorAssociationsByUserIdVendorId(int userId, int vendorId);

        AdminUserToVendorCollection GetAdminUserVendorAssociationsByUserId(int userId);

        AdminUserToVendorCollection GetAdminUserVendorAssociationsByVendorId(int vendorId);

        AdminUserToVendorCollection GetAdminUserVendorAssociationsByVendorIdRole(int vendorId, string role);

        void DeleteAdminUserToVendorByAdminUserToVendorId(int adminUserToVendorId);
    }
}
