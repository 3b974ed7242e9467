using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using System;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the User table.
    /// </summary>	
    public interface IUserDao : IDao<User>
    {
        /// <summary>
        /// Gets a users.
        /// </summary>
        /// <param name="aspnetUserId">The AspNetUser id.</param>
        /// <returns>a user.</returns>
        User GetUserByAspNetUserId(Guid aspnetUserId);

        /// <summary>
        /// Deletes all users without roles.
        /// </summary>
        void DeleteAllUsersWithoutRoles();

        /// <summary>
        /// Gets the super users.
        /// </summary>
        /// <returns>Collection of super users.</returns>
        UserCollection GetSupperUsers();

        /// <summary>
        /// Gets the users who can admin a site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns>Collection of users who can admin a site.</returns>
        UserCollection GetUsers(int siteId);

        /// <summary>
        /// Deletes all aspnet memberships whithout admin user.
        /// </summary>
        void DeleteAllAspNetMembershipsWithoutAdminUser();

        /// <summary>
        /// Deletes all aspnet users whithout admin user.
        /// </summary>
        void DeleteAllAspNetUsersWithoutAdminUser();

        /// <summary>
        /// Gets users who are not super admin.
        /// </summary>
        /// <returns></returns>
        UserCollection GetUserListWithoutSuperUser();

        /// <summary>
        /// Gets the users.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startRowIndex">The start row index.</param>
        /// <param name="endRowIndex">The end row index.</param>
        /// <returns></returns>
        UserCollection GetUsers(int siteId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// Gets all the users who are not super admin.
        /// </summary>
        /// <returns></returns>
        UserCollection GetUserListWithoutSuperUser(int startRowIndex, int endRowIndex);


        /// <summary>
        /// Gets the list of users who have been assigned to the given site.
        /// These users will have at least one role in the site, besides
        /// the registered users role.
        /// </summary>
        /// <param name="siteId">The site Id.</param>
        /// <returns>Collection of users.</returns>
        UserCollection GetUsersAssignedToSite(int siteId);

        /// <summary>
        /// Gets the list of all users..
        /// </summary>
        /// <param name="siteId">The site Id.</param>
        /// <returns>Collection of users.</returns>
        UserCollection GetAllUsersAssignedToSite(int siteId);

        /// <summary>
        /// Gets the list of users whose account is associated to the given list of roles in the given site.
        /// </summary>
        /// <param name="siteId">The site Id.</param>
        /// <param name="roles">The list of roles.</param>
        /// <returns>Collection of users.</returns>
        UserCollection GetUsersForRolesBySiteId(int siteId, string roles);

        /// <summary>
        /// Gets the user collection.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        UserCollection GetUserCollection(AdminUserListQueryParameter parameter);
        
        /// <summary>
        /// Get all user list
        /// </summary>
        /// <returns>UserCollection</returns>
        UserCollection GetAllUsers();

        /// <summary>
        /// Updates the user two factor authentication status.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
        void UpdateUserTwoFactorAuthStatus(int userId, bool isEnabled);
    }
}
