using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the UserRole table.
    /// </summary>
    public interface IUserRoleDao : IDao<UserRole>
    {
        /// <summary>
        /// Gets the roles for a user.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>A collection of site roles associated with the user.</returns>
        UserRoleCollection GetUserRoles(int userId, int? siteId);

        /// <summary>
        /// Gets the roles for a user.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>A collection of site roles associated with the user.</returns>
        UserRoleCollection GetUserRoles(int userId);

        /// <summary>
        /// Deletes all roles for a given user.
        /// </summary>
        /// <param name="userId">The user id.</param>
        void DeleteRolesForUser(int userId);

        /// <summary>
        /// Gets User role by role Id and Site Id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="roleId">The role id.</param>
        /// <returns></returns>
        UserRoleCollection GetUserRoleCollectionBySiteIdRoleId(int siteId, int roleId);

        /// <summary>
        /// Deletes a users role.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteUserRoles(int siteId);

        /// <summary>
        /// Deletes a users role for the entire site.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="siteId">The site id.</param>
        void DeleteUserRolesForSite(int userId, int? siteId);

        /// <summary>
        /// Deletes all records of the user for the given role.
        /// </summary>
        /// <param name="roleId">The role id.</param>
        void DeleteUserRolesByRoleId(int roleId);
        /// <summary>
        /// Deletes specfic roles for user and for particular sites.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="roleId">The role id.</param>
        void DeleteUserRolesAssignedToSites(int userId, int roleId);
    }
}
