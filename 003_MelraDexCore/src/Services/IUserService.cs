/*
 * Declares user management for two groups of accounts. Administrative users carry roles per site,
 * role-to-subsystem-operation grants, two-factor status and auth tokens, and can be found by int
 * id or by an ASP.NET user Guid. Public users are split across login, profile, nickname, custom
 * fields with options and values, and email opt-outs, with members for registration, password
 * reset, HMAC-based authentication, score depreciation and score-based opt-out. Most members are
 * single-record get, save and delete calls, and the bulk deletes take a site id instead.
 */
using System;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using System.Collections.Generic;

namespace MelraDex.Core.Services
{
    public interface IUserService
    {
        /// <summary>
        /// Returns a string rather than a user or a bool, as does the first RegisterPublicUser
        /// overload.
        /// </summary>
        string Authenticate(string email, string password, int siteId);
        void DeleteAdminUser(int userId);
        void DeletePublicUserField(int id);
        void DeletePublicUserFieldOption(int publicUserFieldOptionId);
        void DeletePublicUserFieldOptionByPublicUserFieldId(int publicUserFieldId);
        void DeletePublicUserFieldOptions(int siteId);
        void DeletePublicUserFields(int siteId);
        void DeletePublicUserInformation(int publicUserId);
        void DeletePublicUserLogin(int id);
        void DeletePublicUserLogins(int siteId);
        void DeletePublicUserNickname(int id);
        void DeletePublicUserNicknames(int siteId);
        void DeletePublicUserProfile(int id);
        void DeletePublicUserProfiles(int siteId);
        void DeletePublicUsers(int siteId);
        void DeleteUserRoles(int siteId);
        void DeleteAllUsersWithoutRoles();
        /// <summary>
        /// Neither GenerateRandomPassword nor HashPassword takes a user or a site; both work on
        /// strings alone.
        /// </summary>
        string GenerateRandomPassword();
        PublicUserLoginCollection GetFilteredPublicUserLogins(int siteId, string email);
        PublicUser GetPublicUser(int id);
        PublicUserField GetPublicUserField(int id);
        PublicUserField GetPublicUserField(int publicUserId, int fieldId);
        PublicUserFieldInformationCollection GetPublicUserFieldInformation(int publicUserId);
        PublicUserFieldOption GetPublicUserFieldOption(int publicUserFieldOptionId);
        PublicUserFieldOptionCollection GetPublicUserFieldOptions(int publicUserFieldId);
        PublicUserFieldCollection GetPublicUserFields(int publicUserId);
        PublicUserLogin GetPublicUserLogin(int id);
        PublicUserLogin GetPublicUserLogin(string email, int siteId);
        PublicUserLogin GetPublicUserLoginByPublicUserId(int publicUserId);
        PublicUserLoginCollection GetPublicUserLogins(int siteId, int startIndex, int endIndex, string sortBy, string sortOrder, string search);
        PublicUserNickname GetPublicUserNickname(int id);
        PublicUserNickname GetPublicUserNickname(string nickname);
        PublicUserNickname GetPublicUserNicknameByPublicUserId(int publicUserId);
        PublicUserProfile GetPublicUserProfile(int id);
        Role GetRole(int roleId);
        RoleCollection GetRolesList();
        Salutation GetSalutation(int salutationId);
        SalutationCollection GetSalutations();
        UserCollection GetSupperUsers();
        User GetUser(int userId);
        /// <summary>
        /// A User is found by int id or by the Guid of its ASP.NET account; GetUserByAspNetUserId
        /// takes the same Guid but returns UserInformation.
        /// </summary>
        User GetUser(Guid aspNetUserId);
        UserInformation GetUserByAspNetUserId(Guid userId);
        PublicUserInformation GetUserInformation(int userId, int siteId);
        PublicUserProfile GetUserProfile(int userId);
        UserRoleCollection GetUserRoleCollectionBySiteIdRoleId(int siteId, int roleId);
        /// <summary>
        /// The site id is nullable here; the one-argument overload further down has no site
        /// parameter at all.
        /// </summary>
        UserRoleCollection GetUserRoles(int userId, int? siteId);
        UserCollection GetUsers(int siteId);
        string HashPassword(string password);
        /// <summary>
        /// This overload passes every public-user part at once and returns a string; the overload
        /// below takes only a login and returns nothing.
        /// </summary>
        string RegisterPublicUser(int siteId, PublicUserFieldCollection userFields, PublicUserProfile userProfile, PublicUserLogin userLogin, PublicUserFieldInformationCollection userFieldInfoCollection);
        void RegisterPublicUser(PublicUserLogin publicUserLogin);
        void ResetPublicUserPassword(PublicUserLogin newPublicUser);
        void SavePublicUser(PublicUser publicUser);
        void SavePublicUserField(PublicUserField publicUserField);
        /// <summary>
        /// A single updateRelatedFields flag accompanies the whole collection.
        /// </summary>
        void SavePublicUserFieldInformation(PublicUserFieldInformationCollection publicUserFieldInformationCollection, bool updateRelatedFields);
        void SavePublicUserFieldOption(PublicUserFieldOption publicUserFieldOption);
        void SavePublicUserLogin(PublicUserLogin publicUser);
        void SavePublicUserNickname(PublicUserNickname publicUserNickname);
        void SavePublicUserProfile(PublicUserProfile publicUserProfile);
        void SaveRole(Role role);
        void SaveUser(User user);
        void SaveUserRegistration(PublicUserInformation userInformation);
        /// <summary>
        /// Roles are saved with the user id given separately, while SaveUser(User,
        /// UserRoleCollection) takes the user and its roles together.
        /// </summary>
        void SaveUserRoleInformation(UserRoleCollection userRoles, int userId);
        void DeleteRolesForUser(int userId);
        void SaveUser(User user, UserRoleCollection userRoles);
        void DeleteAllAspNetMembershipsWithoutAdminUser();
        void DeleteAllAspNetUsersWithoutAdminUser();
        /// <summary>
        /// Takes the grants to add and the grants to remove in one call, and returns a bool.
        /// </summary>
        bool SaveRoleToSubsystemOperations(RoleToSubsystemOperationCollection addRoleToSubsystemOperations, RoleToSubsystemOperationCollection deleteRoleToSubsystemOperations);
        void DeleteRoleInformation(int roleId);
        /// <summary>
        /// Pages by start and end row index, with an optional site.
        /// </summary>
        UserInformationCollection GetUserInformationCollection(int? siteId, int startRowIndex, int endRowIndex);
        RoleInformationCollection GetRoleInformationCollection(int? siteId, int userId);
        /// <summary>
        /// Takes the user's roles for this site and, separately, every role row for the site.
        /// </summary>
        void SaveUserSiteRoleInformation(int userId, int siteId, UserRoleCollection userRoles, UserRoleCollection allSiteUserRoles);
        UserRoleCollection GetUserRoles(int userId);
        UserRoleCollection GetEnableUserRoles(int userId);
        UserCollection GetUsersAssignedToSite(int siteId);
        UserCollection GetAllUsersAssignedToSite(int siteId);
        PublicUserProfile GetPublicUserProfileByUserId(int id);
        /// <summary>
        /// Puts pageSize before pageIndex, as ISpiderService and GetTaskList do, unlike
        /// ITagService.
        /// </summary>
        PublicUserCollection GetPublicUserByBulkEmailTypeIdSiteId(int bulkEmailTypeId, int siteId, int pageSize, int pageIndex);
        /// <summary>
        /// One call takes the site, output format, file name prefix, folder, batch size, title,
        /// grouping XML and a day count, and returns a PublicUserDetailExcelSummary rather than the
        /// file itself.
        /// </summary>
        PublicUserDetailExcelSummary CreateRegisteredUserListExcelFile(Site site, string excelFormat, string fileNamePrefix, string folderPath, int batchSize, string reportTitle, string groupingXML, int numberOfDays);
        PublicUserProfileInformationCollection GetPublicUserProfileInfoByBulkEmailTypeIdSiteId(int bulkEmailTypeId, int siteId, int pageSize, int pageIndex);
        void SavePublicUserEmailOptOut(PublicUserEmailOptOut publicUserEmailOptOut);
        PublicUserEmailOptOut GetPublicUserEmailOptOut(int publicUserEmailOptOutId);
        void DeletePublicUserEmailOptOut(int publicUserEmailOptOutId);
        CountryCollection GetCountries(int regionId);
        bool IsSiteSuperAdmin(int loggedInUserId);
        string SiteSuperAdminRoleName();
        PublicUserCollection GetPublicUsersWithPaging(int siteId, int startIndex, int endIndex, string email);
        PublicUserCollection GetPublicUsersByEmail(string email);
        /// <summary>
        /// AuthenticatePublicUserWithHMACHash takes a hash string and a secretKey of the same types
        /// this method takes and returns, along with the email and public user id, and returns a
        /// PublicUser.
        /// </summary>
        string CreateHMACHashForPublicUser(PublicUser publicUser, string secretKey);
        PublicUser AuthenticatePublicUserWithHMACHash(string email, int publicUserId, string hash, string secretKey);
        /// <summary>
        /// Score upkeep is batched: depreciation takes a float rate and an int window, and opt-out
        /// takes an int score.
        /// </summary>
        void DepreciatePublicUserScore(float depreciationRate, int window, int batchSize);
        void OptOutPublicUserByScore(int optOutScore, int batchSize);

        /// <summary>
        /// As in ISearchService, ids are packed into one string and results are keyed by int.
        /// </summary>
        Dictionary<int, PublicUserProfile> GetPublicUserProfiles(string publicUserIds);
        Dictionary<int, PublicUserNickname> GetPublicUserNicknames(string publicUserIds);

        void UpdateUserTwoFactorAuthStatus(int userId, bool isEnabled);

        void SaveUserToken(UserToken userToken);
        /// <summary>
        /// Removal is keyed by user id, matching GetAuthTokenForUserByUserId rather than
        /// GetAuthTokenForUser.
        /// </summary>
        void DeleteUserAuthToken(int userId);

        /// <summary>
        /// The two token reads are keyed by different ints, Id here and userId below; both are int,
        /// so mixing them up still compiles.
        /// </summary>
        UserToken GetAuthTokenForUser(int Id);
        UserToken GetAuthTokenForUserByUserId(int userId);
    }
}
