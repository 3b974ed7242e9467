using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Cryptography;
using System.IO;
using System.Web;
using System.Transactions;
using System.Linq;

using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Helpers;
using MelraDex.Core.Templating;

using Syncfusion.XlsIO;
using System.Web.Security;
using File = System.IO.File;


namespace MelraDex.Core.Services
{
    public class UserService : ServiceBase, IUserService
    {
        /// <summary>
        /// Created once per service instance and used by the Excel helpers for field and option
        /// lookups.
        /// </summary>
        private FieldService _fieldService = ServiceFactory.CreateService<FieldService>();
        /// <summary>
        /// Separates the parts of the string returned by RegisterPublicUser and Authenticate:
        /// public user id, site id, then first name or email, e.g. "42^7^Ann".
        /// </summary>
        private const string VPLoginCookieSplitter = "^";

        /// <summary>
        /// Error text(-) to display if there is an error while registering the Public user.
        /// </summary>
        public const string UserRegistrationErrorCharacter = "-";

        /// <summary>
        /// User Field Option delimiter for UI
        /// </summary>
        public const string UserFieldOptionDelimiter = "| ";

        /// <summary>
        /// User Field With option delimiter.
        /// </summary>
        public const string UserFieldWithOptionsDelimiter = ";";

        /// <summary>
        /// User Field and Option separator.
        /// </summary>
        public const string UserFieldAndOptionSeparator = " - ";

        /// <summary>
        /// Site Super Admin role name
        /// </summary>
        private const string SiteSuperAdmin = "SiteSuperAdmin";

        /// <summary>
        /// Excel 97-2003 file extension.
        /// </summary>
        public const string Excel2003Extension = ".xls";

        /// <summary>
        /// Excel 2007 file extension.
        /// </summary>
        public const string Excel2007Extension = ".xlsx";

        /// <summary>
        /// Default number of failed login attempts allowed.
        /// </summary>
        public const int DefaultAttempLimit = 5;

        /// <summary>
        /// Default login attempt window in minutes.
        /// </summary>
        public const int DefaultTimeLimit = 15;

        /// <summary>
        /// Columns of the public users Excel sheet.
        /// </summary>
        private enum ExcelFileColumn
        {
            /// <summary>
            /// Not a column, since Excel columns start at 1.
            /// </summary>
            None = 0,
            IdColumn = 1,
            EmailColumn = 2,
            SalutationColumn = 3,
            FirstNameColumn = 4,
            LastNameColumn = 5,
            Address1Column = 6,
            Address2Column = 7,
            CityColumn = 8,
            StateColumn = 9,
            CountryColumn = 10,
            PostalCodeColumn = 11,
            CompanyColumn = 12,
            FieldColumnStart = 13
        }

        /// <summary>
        /// To cast a text into the Excel String format
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ConvertIntoExcelTextFormat(string value)
        {
            //Spcial Case - Removed '=' sign from data to fix users list excel error
            if (value == null)
            {
                // A null value becomes an empty cell.
                return string.Empty;
            }
            // Every '=' becomes a space, not only a leading one, so "a=b" is written as "a b". No
            // value can then start with '=' and be read as a formula.
            return value.Replace('=', ' ');
        }

        /// <summary>
        /// To delete the file if it exists.
        /// </summary>
        /// <param name="filePath"></param>
        private static void DeletePreviousExcelFile(string filePath) {
            // Removing the old file first keeps a failed run from leaving the previous report
            // behind.
            if (File.Exists(filePath)) {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// To initialize the Excel file of published users.
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="xmlDocument"></param>
        /// <param name="groupToColumnMapping"></param>
        private static int InitializeExcelFile(IWorksheet sheet, XmlDocument xmlDocument, Dictionary<string, int> groupToColumnMapping, int siteId)
        {
            sheet.Name = "Public users";

            int rowIndex = 1;
            // 13 equals ExcelFileColumn.FieldColumnStart; the fixed columns 1 to 12 must stay in
            // step with that enum.
            int colIndex = 13;
            int mappingColTot = 0;

            #region Header Texts
            sheet.Range[rowIndex, 1].Value = "User Id";
            sheet.Range[rowIndex, (int)ExcelFileColumn.SalutationColumn].Value = "Salutation";
            sheet.Range[rowIndex, (int)ExcelFileColumn.FirstNameColumn].Value = "First Name";
            sheet.Range[rowIndex, (int)ExcelFileColumn.LastNameColumn].Value = "Last Name";
            sheet.Range[rowIndex, (int)ExcelFileColumn.EmailColumn].Value = "Email";
            sheet.Range[rowIndex, (int)ExcelFileColumn.Address1Column].Value = "Address Line 1";
            sheet.Range[rowIndex, (int)ExcelFileColumn.Address2Column].Value = "Address Line 2";
            sheet.Range[rowIndex, (int)ExcelFileColumn.CityColumn].Value = "City";
            sheet.Range[rowIndex, (int)ExcelFileColumn.StateColumn].Value = "State";
            sheet.Range[rowIndex, (int)ExcelFileColumn.CountryColumn].Value = "Country";
            sheet.Range[rowIndex, (int)ExcelFileColumn.PostalCodeColumn].Value = "Postal Code";
            sheet.Range[rowIndex, (int)ExcelFileColumn.CompanyColumn].Value = "Company";
            #region Mappings Headers
            // An empty grouping XML was never loaded, so no mapping columns are added.
            if (xmlDocument.HasChildNodes)
            {
                // This XPath must match the one in PopulateMappingsFromGroupingXML, because labels
                // read there are looked up in the map built here. The expected shape is
                // Sites/Site[@Id]/Mappings/Mapping[@Label] with Field[@FieldName] children. The
                // site id is formatted invariantly so it compares as plain digits.
                XmlNodeList mappingDetails = xmlDocument.SelectNodes("Sites/Site[@Id='" + siteId.ToString(CultureInfo.InvariantCulture) + "']/Mappings/Mapping");
                foreach (XmlNode node in mappingDetails)
                {
                    // Every Mapping needs a Label attribute; a missing one makes this lookup null
                    // and reading Value throws NullReferenceException.
                    string columnTitle = node.Attributes["Label"].Value;
                    //set the column text
                    sheet.Range[rowIndex, colIndex].Value = columnTitle;
                    // A repeated Label throws ArgumentException here.
                    groupToColumnMapping.Add(columnTitle, colIndex);
                    colIndex++;
                    mappingColTot++;
                }
            }
            #endregion
            #endregion

            #region Header Settings
            //Format the Headers
            for (int i = 1; i <= 12 + mappingColTot; i++)
            {
                sheet.Range[rowIndex, i].ColumnWidth = 20.0;
                sheet.Range[rowIndex, i].CellStyle.ColorIndex = ExcelKnownColors.Grey_40_percent;
                sheet.Range[rowIndex, i].CellStyle.Font.Bold = true;

            }
            #endregion

            return colIndex;
        }

        /// <summary>
        /// To render the Summary Sheet
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="site"></param>
        /// <param name="reportTitle"></param>
        /// <param name="date"></param>
        /// <param name="numerOfUsers"></param>
        private static void RenderSummaryOfDailyRegisterdUsers(IWorksheet summaySheet, Site site, string reportTitle, DateTime date, int numberOfUsers)
        {
            ExcelUtility excelUtil = new ExcelUtility();
            excelUtil.RenderSummaryHeader(summaySheet, site.Name, date, string.Empty, reportTitle);
            // The date follows the current culture's long date pattern; the time is always
            // 24-hour.
            string dateString = date.ToString("D", DateTimeFormatInfo.CurrentInfo);
            string timeString = date.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            summaySheet.Range["B11"].Value = "Users registered during 00:00:00 to " + timeString + " on " + dateString;
            summaySheet.Range["B11"].CellStyle.Font.Size = 11;
            summaySheet.Range["B12"].Value = "No. of users : " + numberOfUsers;
            summaySheet.Range["B12"].CellStyle.Font.Size = 11;
        }

        /// <summary>
        /// To Get TotalPageCount
        /// </summary>
        /// <param name="totalCount"></param>
        /// <param name="batchSize"></param>
        /// <returns></returns>
        private static int GetTotalPageCount(int? totalCount, int batchSize) {
            // Rounds up: 25 users with a batch size of 10 gives 3 pages. A null total gives 0
            // pages, which ends the paging loop at once. batchSize must be non-zero, because
            // decimal division by zero throws DivideByZeroException.
            int TotalPageCount = 0;
            if (totalCount.HasValue) {
                TotalPageCount = (int)Math.Ceiling((decimal)totalCount.Value / (decimal)batchSize);
            }
            return TotalPageCount;
        }

        #region IUserService Members

        /// <summary>
        /// Gets the Salutation collection
        /// </summary>
        /// <returns></returns>
        public SalutationCollection GetSalutations()
        {
            return DaoFactory.CreateDao<ISalutationDao>().GetSalutations();
        }

        /// <summary>
        /// To get the Salutation based on the salutationId
        /// </summary>
        /// <param name="salutationId"></param>
        /// <returns></returns>
        public Salutation GetSalutation(int salutationId)
        {
            return DaoFactory.CreateDao<ISalutationDao>().GetById(salutationId);
        }

        /// <summary>
        /// To get the country collection
        /// </summary>
        /// <returns></returns>
        public CountryCollection GetCountries()
        {
            return DaoFactory.CreateDao<ICountryDao>().GetCountryCollection();
        }

        /// <summary>
        /// To get the country collection
        /// </summary>
        /// <returns></returns>
        public CountryCollection GetEnabledCountries()
        {
            return DaoFactory.CreateDao<ICountryDao>().GetEnabledCountryCollection();
        }

        /// <summary>
        /// To get the user roles
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public UserRoleCollection GetUserRoles(int userId, int? siteId)
        {
            return DaoFactory.CreateDao<IUserRoleDao>().GetUserRoles(userId, siteId);
        }

        /// <summary>
        /// To save a User
        /// </summary>
        /// <param name="user"></param>
        public void SaveUser(User user)
        {
            DaoFactory.CreateDao<IUserDao>().Save(user);
        }

        /// <summary>
        /// To save a User To Vendor.
        /// </summary>
        /// <param name="userToVendor"></param>
        public void SaveUserToVendor(AdminUserToVendor userToVendor)
        {
            DaoFactory.CreateDao<IAdminUserToVendorDao>().Save(userToVendor);
        }

        /// <summary>
        /// To delete an Admin User. 
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="vendorId"></param>
        public void DeleteAdminUserByUserId(int userId)
        {
            DaoFactory.CreateDao<IAdminUserToVendorDao>().DeleteAdminUserByUserId(userId);
        }

        /// <summary>
        /// To delete an Admin User. 
        /// </summary>
        /// <param name="adminUserToVendor"></param>
        public void DeleteAdminUserToVendor(AdminUserToVendor adminUserToVendor)
        {
            DaoFactory.CreateDao<IAdminUserToVendorDao>().Delete(adminUserToVendor);
        }

        /// <summary>
        /// To delete an Admin User to Vendor entry. 
        /// </summary>
        /// <param name="adminUserToVendorId"></param>
        public void DeleteAdminUserToVendorByAdminUserToVendorId(int adminUserToVendorId)
        {
            DaoFactory.CreateDao<IAdminUserToVendorDao>().DeleteAdminUserToVendorByAdminUserToVendorId(adminUserToVendorId);
        }

        /// <summary>
        /// To Get the Admin User To Vendor Association.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="vendorId"></param>
        /// <returns></returns>
        public AdminUserToVendorCollection GetAdminUserVendorAssociationsByUserIdVendorId(int userId, int vendorId)
        {
            return DaoFactory.CreateDao<IAdminUserToVendorDao>().GetAdminUserVendorAssociationsByUserIdVendorId(userId, vendorId);
        }

        /// <summary>
        /// To Get the Admin User To Vendor Association.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public AdminUserToVendorCollection GetAdminUserVendorAssociationsByUserId(int userId)
        {
            return DaoFactory.CreateDao<IAdminUserToVendorDao>().GetAdminUserVendorAssociationsByUserId(userId);
        }
        /// <summary>
        /// To Get the Admin User To Vendor Association.
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <returns></returns>
        public AdminUserToVendorCollection GetAdminUserVendorAssociationsByVendorId(int vendorId)
        {
            return DaoFactory.CreateDao<IAdminUserToVendorDao>().GetAdminUserVendorAssociationsByVendorId(vendorId);
        }

        /// <summary>
        /// To Get the Admin User To Vendor Association.
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="role">Role</param>
        /// <returns></returns>
        public AdminUserToVendorCollection GetAdminUserVendorAssociationsByVendorIdRole(int vendorId, string role)
        {
            return DaoFactory.CreateDao<IAdminUserToVendorDao>().GetAdminUserVendorAssociationsByVendorIdRole(vendorId, role);
        }

        /// <summary>
        /// To get the Roles List
        /// </summary>
        /// <returns></returns>
        public RoleCollection GetRolesList()
        {
            return DaoFactory.CreateDao<IRoleDao>().GetRoles();
        }

        /// <summary>
        /// To get the AD group Roles
        /// </summary>
        /// <returns></returns>
        public ADGroupRoleInformationCollection GetADGroupRoleList()
        {
            // One site lookup and one role lookup per mapping. Site stays null for a mapping
            // without a SiteId.
            IADGroupRoleDao adGroupRoleDao = DaoFactory.CreateDao<IADGroupRoleDao>();
            ISiteDao siteDao = DaoFactory.CreateDao<ISiteDao>();
            IRoleDao roleDao = DaoFactory.CreateDao<IRoleDao>();
            ADGroupRoleCollection adgroupRoles = adGroupRoleDao .GetADGroupRoleList();
            ADGroupRoleInformationCollection adgroupRolesInformation = new ADGroupRoleInformationCollection();
            ADGroupRoleInformation adGroupRoleInformation = null;
            foreach (ADGroupRole adgroupRole in adgroupRoles)
            {                
                adGroupRoleInformation = new ADGroupRoleInformation();
                if(adgroupRole.SiteId!= null)
                    adGroupRoleInformation.Site = siteDao.GetById(adgroupRole.SiteId.Value);
                adGroupRoleInformation.Role = roleDao.GetById(adgroupRole.RoleId);
                adGroupRoleInformation.ADGroupRoleInfo = adgroupRole;
                adgroupRolesInformation.Add(adGroupRoleInformation);
            }
            return adgroupRolesInformation;
        }
        /// <summary>
        /// To Get AD group Role
        /// </summary>
        /// <param name="adgroupId"></param>
        /// <returns></returns>
        public ADGroupRole GetADGroupRole(int adgroupId)
        {
            return DaoFactory.CreateDao<IADGroupRoleDao>().GetById(adgroupId);
        }

        /// <summary>
        /// To Get the Country by countryId.
        /// </summary>
        /// <param name="countryId"></param>
        /// <returns></returns>
        public Country GetCountry(int countryId)
        {
            return DaoFactory.CreateDao<ICountryDao>().GetById(countryId);
        }

        /// <summary>
        /// To Get the Country by countryId.
        /// </summary>
        /// <param name="countryId"></param>
        /// <returns></returns>
        public Country GetCountry(string countryName)
        {
            return DaoFactory.CreateDao<ICountryDao>().GetCountryLikeCountryName(countryName);
        }

        /// <summary>
        /// To Get the State by stateId.
        /// </summary>
        /// <param name="stateId"></param>
        /// <returns></returns>
        public State GetState(int stateId)
        {
            return DaoFactory.CreateDao<IStateDao>().GetById(stateId);
        }

        /// <summary>
        /// To get RegionLocations by regionId
        /// </summary>
        /// <param name="regionId"></param>
        /// <returns></returns>
        public RegionLocationCollection GetLocationsForRegionId(int regionId)
        {
            return DaoFactory.CreateDao<IRegionLocationDao>().GetRegionLocationCollectionByRegionId(regionId);
        }

        /// <summary>
        /// To get the user collection based on the siteId
        /// </summary>
        /// <param name="siteId"></param>
        /// <returns></returns>

        public UserCollection GetUsers(int siteId)
        {
            return DaoFactory.CreateDao<IUserDao>().GetUsers(siteId);
        }

        /// <summary>
        /// To get the users for the roles
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="roles"></param>
        /// <returns></returns>
        public UserCollection GetUsersForRolesBySiteId(int siteId, string roles)
        {
            return DaoFactory.CreateDao<IUserDao>().GetUsersForRolesBySiteId(siteId, roles);
        }

        /// <summary>
        /// To get the user information based on the userId
        /// </summary>
        /// <param name="aspNetUserId"></param>
        /// <returns></returns>
        public UserInformation GetUserByAspNetUserId(Guid userId)
        {
            // Null when no user has this ASP.NET id. Roles from every site are included, each
            // resolved with its own query.
            IUserDao userDao = DaoFactory.CreateDao<IUserDao>();
            IRoleDao roleDao = DaoFactory.CreateDao<IRoleDao>();
            IUserRoleDao userRoleDao = DaoFactory.CreateDao<IUserRoleDao>();

            User user = userDao.GetUserByAspNetUserId(userId);
            UserInformation userInformation = null;
            if (user != null) {
                RoleInformationCollection roleInformationCollection = new RoleInformationCollection();
                foreach (UserRole userRole in userRoleDao.GetUserRoles(user.Id)) {
                    Role role = roleDao.GetById(userRole.RoleId);
                    RoleInformation roleInformation = new RoleInformation();
                    roleInformation.Role = role;
                    roleInformation.UserRole = userRole;

                    roleInformationCollection.Add(roleInformation);
                }

                userInformation = new UserInformation(user, roleInformationCollection);
            }

            return userInformation;
        }

        /// <summary>
        /// To Get the User by userId
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public User GetUser(int userId)
        {
            return DaoFactory.CreateDao<IUserDao>().GetById(userId);
        }

        /// <summary>
        /// To Get the User by aspNetUserId
        /// </summary>
        /// <param name="aspNetUserId"></param>
        /// <returns></returns>
        public User GetUser(Guid aspNetUserId)
        {
            return DaoFactory.CreateDao<IUserDao>().GetUserByAspNetUserId(aspNetUserId);
        }

        /// <summary>
        /// To save a Role
        /// </summary>
        /// <param name="role"></param>
        public void SaveRole(Role role)
        {
            DaoFactory.CreateDao<IRoleDao>().Save(role);
        }

        /// <summary>
        /// To save AD Group Role
        /// </summary>
        /// <param name="adgroupRole"></param>
        public void SaveADGroupRole(ADGroupRole adgroupRole) {
            DaoFactory.CreateDao<IADGroupRoleDao>().Save(adgroupRole);
        }

        /// <summary>
        /// To Save Public User Email OptOut
        /// </summary>
        /// <param name="publicUserEmailOptOut"></param>
        public void SavePublicUserEmailOptOut(PublicUserEmailOptOut publicUserEmailOptOut)
        {
            DaoFactory.CreateDao<IPublicUserEmailOptOutDao>().Save(publicUserEmailOptOut);
        }

        /// <summary>
        /// To Get Public User Email OptOut
        /// </summary>
        /// <param name="publicUserEmailOptOut"></param>
        public PublicUserEmailOptOut GetPublicUserEmailOptOut(int publicUserEmailOptOutId)
        {
            return DaoFactory.CreateDao<IPublicUserEmailOptOutDao>().GetById(publicUserEmailOptOutId);
        }

        /// <summary>
        /// To Delete PublicUserEmail OptOut
        /// </summary>
        /// <param name="publicUserEmailOptOut"></param>
        public void DeletePublicUserEmailOptOut(int publicUserEmailOptOutId)
        {
            DaoFactory.CreateDao<IPublicUserEmailOptOutDao>().DeleteById(publicUserEmailOptOutId);
        }

        /// <summary>
        /// To get the Role by roleId
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public Role GetRole(int roleId)
        {
            return DaoFactory.CreateDao<IRoleDao>().GetById(roleId);
        }

        /// <summary>
        /// To get the Role by role name.
        /// </summary>
        /// <param name="roleName"></param>
        /// <returns></returns>
        public Role GetRoleByName(string roleName)
        {
            return DaoFactory.CreateDao<IRoleDao>().GetRoleByName(roleName);
        }

        /// <summary>
        /// To get the Save the UserRoleInformation
        /// </summary>
        /// <param name="userRoles"></param>
        /// <param name="userId"></param>
        public void SaveUserRoleInformation(UserRoleCollection userRoles, int userId)
        {
            // The user's roles are replaced as a whole: all existing ones are deleted and the
            // given collection saved. Both happen in one transaction, so a failure keeps the old
            // set. An empty collection leaves the user with no roles.
            using (TransactionScope scope = new TransactionScope())
            {
                IUserRoleDao userRoleDao = DaoFactory.CreateDao<IUserRoleDao>();
                userRoleDao.DeleteRolesForUser( userId);

                foreach (UserRole userRole in userRoles)
                {
                    userRoleDao.Save(userRole);
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// To Save the Public User Login
        /// </summary>
        /// <param name="publicUser"></param>
        public void SavePublicUserLogin(PublicUserLogin publicUser)
        {
            DaoFactory.CreateDao<IPublicUserLoginDao>().Save(publicUser);
        }

        /// <summary>
        /// To Save the Public User
        /// </summary>
        /// <param name="publicUser"></param>
        public void SavePublicUser(PublicUser publicUser)
        {
            DaoFactory.CreateDao<IPublicUserDao>().Save(publicUser);
        }

        /// <summary>
        /// To save the Public User Field
        /// </summary>
        /// <param name="publicUserField"></param>
        public void SavePublicUserField(PublicUserField publicUserField)
        {
            DaoFactory.CreateDao<IPublicUserFieldDao>().Save(publicUserField);
        }

        /// <summary>
        /// To save the public user nickname
        /// </summary>
        /// <param name="publicUserNickname"></param>
        public void SavePublicUserNickname(PublicUserNickname publicUserNickname)
        {
            DaoFactory.CreateDao<IPublicUserNicknameDao>().Save(publicUserNickname);
        }

        /// <summary>
        /// To Save the Public User Profile
        /// </summary>
        /// <param name="publicUserProfile"></param>
        public void SavePublicUserProfile(PublicUserProfile publicUserProfile)
        {
            DaoFactory.CreateDao<IPublicUserProfileDao>().Save(publicUserProfile);

        }

        /// <summary>
        /// To Get the Public User Login
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PublicUserLogin GetPublicUserLogin(int id)
        {
            return DaoFactory.CreateDao<IPublicUserLoginDao>().GetById(id);
        }

        /// <summary>
        /// To Get the Public User
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PublicUser GetPublicUser(int id)
        {
            return DaoFactory.CreateDao<IPublicUserDao>().GetById(id);
        }

        /// <summary>
        /// To get the Public User Login based on the email and siteId
        /// </summary>
        /// <param name="email"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public PublicUserLogin GetPublicUserLogin(string email, int siteId)
        {
            return DaoFactory.CreateDao<IPublicUserLoginDao>().GetPublicUserLoginByEmailSiteId(email, siteId);
        }

        /// <summary>
        /// To get the Public User Login based on the email
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public PublicUserLogin GetPublicUserLogin(string email)
        {
            return DaoFactory.CreateDao<IPublicUserLoginDao>().GetPublicUserLoginByEmail(email);
        }

        /// <summary>
        /// To get the Public User Field by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PublicUserField GetPublicUserField(int id)
        {
            return DaoFactory.CreateDao<IPublicUserFieldDao>().GetById(id);
        }

        /// <summary>
        /// To get the Public User Nickname by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PublicUserNickname GetPublicUserNickname(int id)
        {
            return DaoFactory.CreateDao<IPublicUserNicknameDao>().GetById(id);
        }

        /// <summary>
        /// To Get the Public User Profile using the id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PublicUserProfile GetPublicUserProfile(int id)
        {
            return DaoFactory.CreateDao<IPublicUserProfileDao>().GetById(id);
        }

        /// <summary>
        /// To Delete the Public User Login for the Login Id 
        /// </summary>
        /// <param name="id"></param>
        public void DeletePublicUserLogin(int id)
        {
            DaoFactory.CreateDao<IPublicUserLoginDao>().DeleteById(id);
        }

        /// <summary>
        /// To Delete the Public User Field for the Login Id 
        /// </summary>
        /// <param name="id"></param>
        public void DeletePublicUserField(int id)
        {
            DaoFactory.CreateDao<IPublicUserFieldDao>().DeleteById(id);
        }

        /// <summary>
        /// To Delete the Public User Nickname for the Login Id 
        /// </summary>
        /// <param name="id"></param>
        public void DeletePublicUserNickname(int id)
        {
            DaoFactory.CreateDao<IPublicUserNicknameDao>().DeleteById(id);
        }

        /// <summary>
        /// To Delete the Public User Profile for the Login Id 
        /// </summary>
        /// <param name="id"></param>
        public void DeletePublicUserProfile(int id)
        {
            DaoFactory.CreateDao<IPublicUserProfileDao>().DeleteById(id);
        }

        /// <summary>
        /// To Generate the Random Password
        /// </summary>
        /// <returns></returns>
        public string GenerateRandomPassword()
        {
            // Six characters, each picked from the 62-symbol list by one random byte modulo 62, so
            // every index falls in 0 to 61.
            int size = 6;
            string charlist = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            char[] chars = new char[size];

            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                byte[] randomBytes = new byte[size];
                random.GetBytes(randomBytes);
                for (int i = 0; i < size; i++)
                {
                    chars[i] = charlist[randomBytes[i] % charlist.Length];
                }
            }

            return new string(chars);
        }

        /// <summary>
        /// To Generate The Password
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public string HashPassword(string password)
        {
            // The output is the stored form of a password. RegisterPublicUser(PublicUserLogin)
            // stores it and Authenticate compares against it, so changing the encoding or
            // algorithm here makes every stored password stop matching.
            ASCIIEncoding ascEncoding = new ASCIIEncoding();
            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
            byte[] hashByteArray = sha1.ComputeHash(ascEncoding.GetBytes(password));
            return ascEncoding.GetString(hashByteArray);
        }

        /// <summary>
        /// To Get the User Information
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public PublicUserInformation GetUserInformation(int userId, int siteId)
        {
            // Only Login is looked up per site; user, profile, fields and nickname are read by
            // user id alone.
            PublicUserInformation information = new PublicUserInformation();

            IPublicUserDao publicUserDao = DaoFactory.CreateDao<IPublicUserDao>();
            information.User = publicUserDao.GetById(userId);

            IPublicUserLoginDao publicUserLoginDao = DaoFactory.CreateDao<IPublicUserLoginDao>();
            information.Login = publicUserLoginDao.GetPublicUserLoginByUserIdSiteId(userId, siteId);

            IPublicUserProfileDao publicUserProfileDao = DaoFactory.CreateDao<IPublicUserProfileDao>();
            information.Profile = publicUserProfileDao.GetProfile(userId);
            information.Fields.AddRange(GetPublicUserFieldInformation(userId));
            information.Nickname = GetPublicUserNicknameByPublicUserId(userId);
            return information;
        }

        /// <summary>
        /// To Get the User Profile based on the User Id
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public PublicUserProfile GetUserProfile(int userId)
        {
            return DaoFactory.CreateDao<IPublicUserProfileDao>().GetProfile(userId);
        }

        /// <summary>
        /// To Reset the Public User Password
        /// </summary>
        /// <param name="newPublicUser"></param>
        public void ResetPublicUserPassword(PublicUserLogin newPublicUser)
        {
            // Both saves commit together or not at all. The first stores the login as given. The
            // second clears PasswordResetKey and moves PasswordResetTimestamp back 365 days, so
            // the row ends with an empty key and a timestamp a year earlier than the one passed
            // in.
            using (TransactionScope scope = new TransactionScope())
            {
                SavePublicUserLogin(newPublicUser);

                newPublicUser.PasswordResetKey = string.Empty;
                TimeSpan daySpan = new TimeSpan(365, 0, 0, 0);
                newPublicUser.PasswordResetTimestamp = newPublicUser.PasswordResetTimestamp - daySpan;
                
                SavePublicUserLogin(newPublicUser);

                scope.Complete();
            }
        }

        /// <summary>
        /// To save the Public User FieldOption
        /// </summary>
        /// <param name="publicUserFieldOption"></param>
        public void SavePublicUserFieldOption(PublicUserFieldOption publicUserFieldOption)
        {
            DaoFactory.CreateDao<IPublicUserFieldOptionDao>().Save(publicUserFieldOption);
        }

        /// <summary>
        /// To Get the Public User FieldOption
        /// </summary>
        /// <param name="publicUserFieldId"></param>
        /// <returns></returns>
        public PublicUserFieldOption GetPublicUserFieldOption(int publicUserFieldOptionId)
        {
            return DaoFactory.CreateDao<IPublicUserFieldOptionDao>().GetById(publicUserFieldOptionId);
        }

        /// <summary>
        /// To Delete the PublicUserFieldOption
        /// </summary>
        /// <param name="publicUserFieldOptionId"></param>
        public void DeletePublicUserFieldOption(int publicUserFieldOptionId)
        {
            DaoFactory.CreateDao<IPublicUserFieldOptionDao>().DeleteById(publicUserFieldOptionId);
        }

        /// <summary>
        /// To save the public user field information collection
        /// </summary>
        /// <param name="publicUserFieldInformationCollection"></param>
        public void SavePublicUserFieldInformation(PublicUserFieldInformationCollection publicUserFieldInformationCollection, bool updateRelatedFields)
        {
            // A null collection does nothing. Each UserField takes the Id of any stored row for
            // the same user and field, so the save updates it instead of inserting a second row.
            if (publicUserFieldInformationCollection != null)
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    foreach (PublicUserFieldInformation userFieldInformation in publicUserFieldInformationCollection)
                    {
                        if (userFieldInformation.UserField != null)
                        {
                            PublicUserField tempUserField = GetPublicUserField(userFieldInformation.UserField.PublicUserId, userFieldInformation.UserField.FieldId);
                            if (tempUserField != null)
                            {
                                userFieldInformation.UserField.Id = tempUserField.Id;
                            }
                            // The field is saved before its options so the options can carry its
                            // Id.
                            SavePublicUserField(userFieldInformation.UserField);

                            if (userFieldInformation.UserFieldOptions != null)
                            {
                                // A non-null option collection replaces the stored options: old
                                // ones are deleted and each new one is inserted with Id reset to
                                // 0. A null collection leaves stored options as they are.
                                DeletePublicUserFieldOptionByPublicUserFieldId(userFieldInformation.UserField.Id);
                                foreach (PublicUserFieldOption tempuserFieldOption in userFieldInformation.UserFieldOptions)
                                {
                                    tempuserFieldOption.Id = 0;
                                    tempuserFieldOption.PublicUserFieldId = userFieldInformation.UserField.Id;
                                    SavePublicUserFieldOption(tempuserFieldOption);
                                }
                            }
                        }
                        // Related-field mappings look at the whole collection, so a prerequisite
                        // field anywhere in it counts.
                        if (updateRelatedFields)
                        {
                            SaveFieldToFieldMappings(userFieldInformation, publicUserFieldInformationCollection);
                        }
                    }
                    // All fields, options and mapped fields commit together.
                    scope.Complete();
                }
            }
        }


        /// <summary>
        /// To get the public user nickname for the Public user Id
        /// </summary>
        /// <param name="publicUserId"></param>
        /// <returns></returns>
        public PublicUserNickname GetPublicUserNicknameByPublicUserId(int publicUserId)
        {
            return DaoFactory.CreateDao<IPublicUserNicknameDao>().GetPublicUserNickname(publicUserId);
        }

        /// <summary>
        /// To get the public user field information
        /// </summary>
        /// <param name="publicUserId"></param>
        /// <param name="FieldId"></param>
        /// <returns></returns>
        public PublicUserField GetPublicUserField(int publicUserId, int fieldId)
        {
            return DaoFactory.CreateDao<IPublicUserFieldDao>().GetPublicUserField(publicUserId, fieldId);
        }

        /// <summary>
        /// To delete the public user field option by public user field id.
        /// </summary>
        /// <param name="publicUserFieldId"></param>
        public void DeletePublicUserFieldOptionByPublicUserFieldId(int publicUserFieldId)
        {
            DaoFactory.CreateDao<IPublicUserFieldOptionDao>().DeletePublicUserFieldOption(publicUserFieldId);
        }

        /// <summary>
        /// To get the public user field collection based on the public user id
        /// </summary>
        /// <param name="publicUserId"></param>
        /// <returns></returns>
        public PublicUserFieldCollection GetPublicUserFields(int publicUserId)
        {
            return DaoFactory.CreateDao<IPublicUserFieldDao>().GetPublicUserFields(publicUserId);
        }

        /// <summary>
        /// To get the public user field collection based on the public user field id 
        /// </summary>
        /// <param name="publicUserFieldId"></param>
        /// <returns></returns>
        public PublicUserFieldOptionCollection GetPublicUserFieldOptions(int publicUserFieldId)
        {
            return DaoFactory.CreateDao<IPublicUserFieldOptionDao>().GetPublicUserFieldOptions(publicUserFieldId);
        }

        /// <summary>
        /// To get the public user field information collection based on the public user id 
        /// </summary>
        /// <param name="publicUserId"></param>
        /// <returns></returns>
        public PublicUserFieldInformationCollection GetPublicUserFieldInformation(int publicUserId)
        {
            PublicUserFieldInformationCollection publicUserFieldInformationCollection = new PublicUserFieldInformationCollection();

            // Options are loaded only for fields flagged IsFieldOption. Other fields get an empty
            // collection, which the Excel export reads as "show FieldValue".
            foreach (PublicUserField tempPublicUserField in GetPublicUserFields(publicUserId))
            {
                PublicUserFieldInformation publicUserFieldInformation = new PublicUserFieldInformation();
                publicUserFieldInformation.UserField = tempPublicUserField;
                PublicUserFieldOptionCollection publicUserFieldOptionCollection = new PublicUserFieldOptionCollection();
                if (tempPublicUserField.IsFieldOption)
                {
                    publicUserFieldOptionCollection = GetPublicUserFieldOptions(tempPublicUserField.Id);
                }
                publicUserFieldInformation.UserFieldOptions.AddRange(publicUserFieldOptionCollection);

                publicUserFieldInformationCollection.Add(publicUserFieldInformation);
            }

            return publicUserFieldInformationCollection;
        }

        /// <summary>
        /// To get the public user nickname for the nickname
        /// </summary>
        /// <param name="publicUserId"></param>
        /// <returns></returns>
        public PublicUserNickname GetPublicUserNickname(string nickname)
        {
            return DaoFactory.CreateDao<IPublicUserNicknameDao>().GetPublicUserNickname(nickname);
        }

        /// <summary>
        /// To get the User Role Collection based on the siteId, roleId
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public UserRoleCollection GetUserRoleCollectionBySiteIdRoleId(int siteId, int roleId)
        {
            return DaoFactory.CreateDao<IUserRoleDao>().GetUserRoleCollectionBySiteIdRoleId(siteId, roleId);
        }

        /// <summary>
        /// To Delete all the public user field options present in the site
        /// </summary>
        /// <param name="site"></param>
        public void DeletePublicUserFieldOptions(int siteId)
        {
            DaoFactory.CreateDao<IPublicUserFieldOptionDao>().DeletePublicUserFieldOptions(siteId);
        }

        /// <summary>
        /// To Delete all the public user nicknames present in the site
        /// </summary>
        /// <param name="site"></param>
        public void DeletePublicUserNicknames(int siteId)
        {
            DaoFactory.CreateDao<IPublicUserNicknameDao>().DeletePublicUserNicknames(siteId);
        }

        /// <summary>
        /// To Delete all the public user profiles present in the site
        /// </summary>
        /// <param name="site"></param>
        public void DeletePublicUserProfiles(int siteId)
        {
            DaoFactory.CreateDao<IPublicUserProfileDao>().DeletePublicUserProfiles(siteId);
        }

        /// <summary>
        /// To Delete all the public user Logins present in the site
        /// </summary>
        /// <param name="site"></param>
        public void DeletePublicUserLogins(int siteId)
        {
            DaoFactory.CreateDao<IPublicUserLoginDao>().DeletePublicUserLogins(siteId);
        }

        /// <summary>
        /// To Delete all the user roles present in the site
        /// </summary>
        /// <param name="site"></param>
        public void DeleteUserRoles(int siteId)
        {
            DaoFactory.CreateDao<IUserRoleDao>().DeleteUserRoles(siteId);
        }

        /// <summary>
        /// To Delete all the users who dont have roles
        /// </summary>
        public void DeleteAllUsersWithoutRoles()
        {
            DaoFactory.CreateDao<IUserDao>().DeleteAllUsersWithoutRoles();
        }

        /// <summary>
        /// To Delete all the public user fields present in the site
        /// </summary>
        /// <param name="site"></param>
        public void DeletePublicUserFields(int siteId)
        {
            DaoFactory.CreateDao<IPublicUserFieldDao>().DeletePublicUserFields(siteId);
        }

        /// <summary>
        /// To Get the Public User Login by Public User Id
        /// </summary>
        /// <param name="publicUserId"></param>
        /// <returns></returns>
        public PublicUserLogin GetPublicUserLoginByPublicUserId(int publicUserId)
        {
            return DaoFactory.CreateDao<IPublicUserLoginDao>().GetPublicUserLoginByPublicUserId(publicUserId);
        }

        /// <summary>
        /// To delete all the public users in the site
        /// </summary>
        /// <param name="siteId"></param>
        public void DeletePublicUsers(int siteId)
        {
            DaoFactory.CreateDao<IPublicUserDao>().DeletePublicUsers(siteId); 
        }

        /// <summary>
        /// To delete the regionLocation present in the Region Id
        /// </summary>
        /// <param name="regionId"></param>
        /// <returns>bool</returns>
        public bool DeleteRegionLocationsByRegionId(int regionId)
        {
            // Always returns true; failures surface as exceptions.
            DaoFactory.CreateDao<IRegionLocationDao>().DeleteRegionLocationsForRegion(regionId);
            return true;
        }

        /// <summary>
        /// To delete the Region present in the Region Id
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns>bool</returns>
        public bool DeleteRegionByRegionId(int regionId)
        {
            DaoFactory.CreateDao<IRegionDao>().DeleteById(regionId);
            // The deletion is recorded as a RapidDeletedMasterData entry of type Region. The two
            // calls are not wrapped in a transaction.
            DaoFactory.CreateDao<IRapidDeletedMasterDataDao>().Save(new RapidDeletedMasterData(regionId, MasterDataSyncContentType.Region));
            return true;
        }

        /// <summary>
        /// To get the Super Users
        /// </summary>
        /// <returns></returns>
        public UserCollection GetSupperUsers()
        {
            return DaoFactory.CreateDao<IUserDao>().GetSupperUsers();
        }

        /// <summary>
        /// To delete the Admin User
        /// </summary>
        /// <param name="userId"></param>
        public void DeleteAdminUser(int userId)
        {
            // An unknown userId does nothing. Dependent rows are deleted before the user row, all
            // in one transaction.
            User user = GetUser(userId);
            if (user != null) {
                bool result = false;
                IUserDao userDao = DaoFactory.CreateDao<IUserDao>();

                using (TransactionScope scope = new TransactionScope())
                {
                    DeleteContactDetails(user);
                    DeleteRolesForUser(user.Id);
                    DeleteCampaignUser(user);
                    DeleteUserApplicationMessage(user);
                    DeleteAdminUserToVendor(user);
                    userDao.DeleteById(user.Id);

                    scope.Complete();
                    result = true;
                }
                // The Membership account is deleted only after the transaction has committed. It
                // is outside the transaction, so it is not rolled back with the rows above. An
                // exception in the block, including a failed commit when the scope is disposed,
                // propagates before this check.
                if (result) {
                    MembershipUser membershipUser = Membership.GetUser(user.AspnetUserId);
                    if (membershipUser != null)
                        Membership.DeleteUser(membershipUser.UserName);
                }                    
            }            
        }

        /// <summary>
        /// To delete the admin user to vendor associations.
        /// </summary>
        /// <param name="user">User</param>
        private void DeleteAdminUserToVendor(User user)
        {
            foreach (AdminUserToVendor adminUserToVendor in GetAdminUserVendorAssociationsByUserId(user.Id))
            {
                DeleteAdminUserToVendor(adminUserToVendor);
            }
        }
        

        /// <summary>
        /// Deletes the user application message for user.
        /// </summary>
        /// <param name="userID">The user ID.</param>
        private void DeleteUserApplicationMessage(User user)
        {
            ServiceFactory.CreateService<ApplicationService>().DeleteUserApplicationMessagesForUser(user.Id);
        }

        /// <summary>
        /// Deletes the campaign user.
        /// </summary>
        /// <param name="user">The user.</param>
        private static void DeleteCampaignUser(User user)
        {
            ServiceFactory.CreateService<BulkEmailService>().DeleteCampaignUserByUserId(user.Id); 
        }

        /// <summary>
        /// Deletes the contact details.
        /// </summary>
        /// <param name="user">The user.</param>
        private static void DeleteContactDetails(User user)
        {
            ContactService contactService = ServiceFactory.CreateService<ContactService>();
            //Fetch the contact information based on the  aspUserId.
            ContactInformation contactInformation = contactService.GetContactInformation(user.AspnetUserId.Value);
            // Emails, addresses, phones and websites are removed before the contact they belong
            // to.
            contactService.DeleteContactEmails(contactInformation.Emails);
            contactService.DeleteContactAddresses(contactInformation.Addresses);
            contactService.DeleteContactPhones(contactInformation.Phones);
            contactService.DeleteContactWebsites(contactInformation.Websites);

            contactService.DeleteContact(contactInformation.Contact);
        }

        /// <summary>
        /// To register the user
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="userFields"></param>
        /// <param name="userProfile"></param>
        /// <param name="userLogin"></param>
        /// <param name="userFieldInfoCollection"></param>
        /// <returns>string</returns>
        public string RegisterPublicUser(int siteId, PublicUserFieldCollection userFields, PublicUserProfile userProfile, PublicUserLogin userLogin, PublicUserFieldInformationCollection userFieldInfoCollection)
        {
            // On success the result is "publicUserId^siteId^name", where name is the profile first
            // name or else the email, e.g. "42^7^Ann". On failure it is
            // UserRegistrationErrorCharacter followed by a message. A missing email or password
            // goes straight to the generic failure at the end.
            if (!string.IsNullOrEmpty(userLogin.Email) && !string.IsNullOrEmpty(userLogin.Password))
            {
                if (GetPublicUserLogin(userLogin.Email, siteId) == null)
                {
                    bool isExistingPublicUserForSite = false;
                    int existingPublicUserId = 0;
                    // A PublicUser row can exist for this site and email without a login. Its Id
                    // is reused below so the user, profile and field rows are updated instead of
                    // duplicated.
                    PublicUser existingPublicUser = GetPublicUser(siteId, userLogin.Email);
                    if (existingPublicUser != null) {
                        existingPublicUserId = existingPublicUser.Id;
                        isExistingPublicUserForSite = true;
                    }

                    PublicUser tempUser = new PublicUser();
                    tempUser.Id = existingPublicUserId;
                    tempUser.SiteId = siteId;
                    tempUser.Email = userLogin.Email;
                    tempUser.Enabled = true;
                    SavePublicUser(tempUser);

                    userLogin.SiteId = siteId;
                    userLogin.PublicUserId = tempUser.Id;
                    userLogin.Enabled = true;
                    // The login is saved exactly as passed in; this overload does not call
                    // HashPassword. The caller supplies Password in the form Authenticate compares
                    // against.
                    SavePublicUserLogin(userLogin);

                    // Id is expected to be set by the save. If it stays 0 the method falls through
                    // to the generic failure message, and the PublicUser row saved above remains.
                    if (userLogin.Id > 0)
                    {
                        string returnURL = userLogin.PublicUserId.ToString(CultureInfo.InvariantCulture);

                        // These steps run outside any transaction and after the login is stored. A
                        // DataException here still returns a success string for the saved login,
                        // and profile and field rows written before the failure are kept.
                        try {
                            
                            if (isExistingPublicUserForSite) {
                                PublicUserProfile existingUserProfile = GetUserProfile(existingPublicUserId);
                                if (existingUserProfile != null)
                                    userProfile.Id = existingUserProfile.Id;
                            }

                            // Profile and fields are tied to tempUser.Id, which equals
                            // existingPublicUserId when an existing PublicUser was reused.
                            userProfile.PublicUserId = tempUser.Id;
                            userProfile.Enabled = true;
                            SavePublicUserProfile(userProfile);

                            foreach (PublicUserField tempuserField in userFields)
                            {
                                if (isExistingPublicUserForSite) {
                                    PublicUserField existingPublicUserField = GetPublicUserField(existingPublicUserId, tempuserField.FieldId);
                                    if (existingPublicUserField != null)
                                        tempuserField.Id = existingPublicUserField.Id;                                    
                                }
                                tempuserField.PublicUserId = tempUser.Id;
                                tempuserField.Enabled = true;
                                SavePublicUserField(tempuserField);
                            }

                            // Each UserField is pointed at the saved user, and at an existing
                            // row's Id when one exists. SavePublicUserFieldInformation then looks
                            // up existing rows again and also saves related-field mappings.
                            foreach (PublicUserFieldInformation userFieldInformation in userFieldInfoCollection)
                            {
                                if (isExistingPublicUserForSite) {
                                    PublicUserField tempUserField = GetPublicUserField(existingPublicUserId, userFieldInformation.UserField.FieldId);
                                    if (tempUserField != null)
                                        userFieldInformation.UserField.Id = tempUserField.Id;
                                }
                                userFieldInformation.UserField.PublicUserId = tempUser.Id;
                            }

                            SavePublicUserFieldInformation(userFieldInfoCollection, true);

                            returnURL = returnURL + VPLoginCookieSplitter + siteId.ToString();
                            if (!string.IsNullOrEmpty(userProfile.FirstName))
                            {
                                returnURL = returnURL + VPLoginCookieSplitter + userProfile.FirstName;
                            }
                            else
                            {
                                returnURL = returnURL + VPLoginCookieSplitter + userLogin.Email;
                            }

                            return returnURL;
                        }
                        catch (DataException)
                        {
                            if (!string.IsNullOrEmpty(userProfile.FirstName))
                            {
                                // At this point returnURL holds only the user id, so the site and
                                // name are appended here in the same "^" layout as the normal
                                // path.
                                return returnURL + VPLoginCookieSplitter + siteId.ToString() + VPLoginCookieSplitter + userProfile.FirstName;
                            }
                            else
                            {
                                return returnURL + VPLoginCookieSplitter + siteId.ToString() + VPLoginCookieSplitter + userLogin.Email;
                            }
                        }
                    }
                }
                else
                {
                    return UserRegistrationErrorCharacter + "A user for that e-mail address already exists.Please enter a different e-mail address.";
                }
            }
            return UserRegistrationErrorCharacter + "User creation failed. Please try again later";  // not saving the user
        }

        /// <summary>
        /// Authenticates the specified email.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="password">The password.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        public string Authenticate(string email, string password, int siteId)
        {
            PublicUserLogin login = GetPublicUserLogin(email, siteId);
            if (login != null && Authenticate(login, password))
            {
                // Same "^" layout as RegisterPublicUser. The email is used when there is no
                // profile or no first name.
                string returnURL = login.PublicUserId.ToString(CultureInfo.InvariantCulture) + VPLoginCookieSplitter + siteId.ToString();
                PublicUserProfile userProfile = GetUserProfile(login.PublicUserId);
                if (userProfile != null && !string.IsNullOrEmpty(userProfile.FirstName)) {
                    returnURL = returnURL + VPLoginCookieSplitter + userProfile.FirstName;
                } else {
                    returnURL = returnURL + VPLoginCookieSplitter + login.Email;
                }

                return returnURL;
            }
            // An empty string means no login matched or the password check failed.
            // Authenticate(login, password) may have saved the login along the way.
            return string.Empty;
        }

        /// <summary>
        /// To register the Public User Login
        /// </summary>
        /// <param name="publicUserLogin"></param>
        public void RegisterPublicUser(PublicUserLogin publicUserLogin)
        {
            // Does nothing when publicUserLogin is null or when a different login already holds
            // this email on this site. A login with the same Id passes, so re-registering an
            // existing login updates it.
            if (publicUserLogin != null )
            {
                PublicUserLogin existingPublicUserLogin = GetPublicUserLogin(publicUserLogin.Email, publicUserLogin.SiteId);
                if (existingPublicUserLogin == null || existingPublicUserLogin.Id == publicUserLogin.Id)
                {
                    PublicUser publicUser = null;
                    // A PublicUserId of 0, or one that no longer resolves, gets a fresh PublicUser
                    // row.
                    if (publicUserLogin.PublicUserId == 0)
                    {
                        publicUser = new PublicUser();
                    }
                    else
                    {
                        publicUser = GetPublicUser(publicUserLogin.PublicUserId);
                        if (publicUser == null)
                        {
                            publicUser = new PublicUser();
                        }
                    }
                    publicUser.SiteId = publicUserLogin.SiteId;
                    publicUser.Email = publicUserLogin.Email;
                    publicUser.Enabled = true;
                    publicUserLogin.Enabled = true;
                    // The PublicUser is saved before the login so its Id can be copied into
                    // PublicUserId.
                    SavePublicUser(publicUser);
                    //register a user
                    publicUserLogin.Password = HashPassword(publicUserLogin.Password);
                    publicUserLogin.PublicUserId = publicUser.Id;
                    SavePublicUserLogin(publicUserLogin);
                }
            }
        }

        /// <summary>
        /// To Get the Public User Login
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="sortBy"></param>
        /// <param name="sortOrder"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        public PublicUserLoginCollection GetPublicUserLogins(int siteId, int startIndex, int endIndex, string sortBy, string sortOrder, string search)
        {
            return DaoFactory.CreateDao<IPublicUserLoginDao>().GetPublicUserLogins(siteId, startIndex, endIndex, sortBy, sortOrder, search);
        }

        /// <summary>
        /// To save User Registration
        /// </summary>
        /// <param name="userInformation"></param>
        public void SaveUserRegistration(PublicUserInformation userInformation)
        {
            IPublicUserLoginDao publicLoginDao = DaoFactory.CreateDao<IPublicUserLoginDao>();
            // Both checks run before the transaction starts. A login for this email and site
            // raises "The email already exists"; a PublicUser without a login raises the longer
            // message.
            if (publicLoginDao.GetPublicUserLoginByEmailSiteId(userInformation.Login.Email, userInformation.Login.SiteId) == null)
            {
                IPublicUserDao publicUserDao = DaoFactory.CreateDao<IPublicUserDao>();
                IPublicUserProfileDao publicUserProfileDao = DaoFactory.CreateDao<IPublicUserProfileDao>();
                IPublicUserFieldDao publicUserFieldDao = DaoFactory.CreateDao<IPublicUserFieldDao>();
                IPublicUserFieldOptionDao publicUserFieldOptionDao = DaoFactory.CreateDao<IPublicUserFieldOptionDao>();

                PublicUser existingPublicUser = publicUserDao.GetPublicUser(userInformation.Login.SiteId, userInformation.Login.Email);
                if (existingPublicUser != null) {
                    throw new ServiceException("Email address exits. Try using the 'Forgot your password?' option to reset the account password or contact the site administrator for assistance.");
                }

                using (TransactionScope scope = new TransactionScope())
                {
                    // Rows are saved parent first so each generated Id can be stamped on the rows
                    // that refer to it.
                    publicUserDao.Save(userInformation.User);
                    int publicUserId = userInformation.User.Id;

                    userInformation.Login.PublicUserId = publicUserId;
                    publicLoginDao.Save(userInformation.Login);

                    userInformation.Profile.PublicUserId = publicUserId;
                    publicUserProfileDao.Save(userInformation.Profile);

                    if (userInformation.Fields != null)
                    {
                        foreach (PublicUserFieldInformation userField in userInformation.Fields)
                        {
                            userField.UserField.PublicUserId = publicUserId;
                            publicUserFieldDao.Save(userField.UserField);
                            int publicUserFieldId = userField.UserField.Id;

                            if (userField.UserField.IsFieldOption)
                            {
                                foreach (PublicUserFieldOption userFieldOption in userField.UserFieldOptions)
                                {
                                    userFieldOption.PublicUserFieldId = publicUserFieldId;
                                    publicUserFieldOptionDao.Save(userFieldOption);
                                }
                            }
                        }
                        // This second pass finds the field rows just saved by user and field,
                        // re-saves them, and deletes and re-inserts their options. It also adds
                        // related-field mappings, so the options written by the loop above end up
                        // stored once.
                        SavePublicUserFieldInformation(userInformation.Fields, true);
                    }

                    scope.Complete();
                }

            }
            else
            {
                throw new ServiceException("The email already exists");
            }
        }

        /// <summary>
        /// To get the Filtered Public User Login
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        public PublicUserLoginCollection GetFilteredPublicUserLogins(int siteId, string email)
        {
            // Rows 0 to int.MaxValue with no sort, so every matching login is returned.
            return DaoFactory.CreateDao<IPublicUserLoginDao>().GetPublicUserLogins(siteId, 0, int.MaxValue, string.Empty, string.Empty, email);
        }

        /// <summary>
        /// To delete the public user information
        /// </summary>
        /// <param name="publicUserId"></param>
        public void DeletePublicUserInformation(int publicUserId)
        {
            IPublicUserFieldOptionDao publicUserFieldOptionDao = DaoFactory.CreateDao<IPublicUserFieldOptionDao>();
            IPublicUserFieldDao publicUserFieldDao = DaoFactory.CreateDao<IPublicUserFieldDao>();
            IPublicUserNicknameDao publicUserNicknameDao = DaoFactory.CreateDao<IPublicUserNicknameDao>();
            IPublicUserProfileDao publicUserProfileDao = DaoFactory.CreateDao<IPublicUserProfileDao>();
            IPublicUserLoginDao publicUserLoginDao = DaoFactory.CreateDao<IPublicUserLoginDao>();
            ILeadFieldOptionDao leadFieldOptionDao = DaoFactory.CreateDao<ILeadFieldOptionDao>();
            ILeadFieldDao leadFieldDao = DaoFactory.CreateDao<ILeadFieldDao>();
            ILeadDao leadDao = DaoFactory.CreateDao<ILeadDao>();
            IPublicUserDao publicUserDao = DaoFactory.CreateDao<IPublicUserDao>();
            IArticleCommentDao articleCommentDao = DaoFactory.CreateDao<IArticleCommentDao>();
            IArticleRatingDao articleRatingDao = DaoFactory.CreateDao<IArticleRatingDao>();
            IPublicUserScoreDao publicUserScoreDao = DaoFactory.CreateDao<IPublicUserScoreDao>();
            ITagDao tagDao = DaoFactory.CreateDao<ITagDao>();

            // Child rows are deleted before the rows they refer to, and the PublicUser row goes
            // last. Field options go before fields, and lead field options before lead fields
            // before leads. Everything commits as one unit.
            using (TransactionScope scope = new TransactionScope())
            {
                //Delete the public user all Field Options
                publicUserFieldOptionDao.DeletePublicUserFieldOptionsByPublicUserId(publicUserId);

                //Delete the public user all Fields
                publicUserFieldDao.DeletePublicUserFieldByPublicUserId(publicUserId);

                //delete the public user Nickname for user id
                publicUserNicknameDao.DeletePublicUserNicknamesByPublicUserId(publicUserId);

                //delete the public user Profile
                publicUserProfileDao.DeletePublicUserProfileByPublicUserId(publicUserId);

                //delete the public user Login
                publicUserLoginDao.DeletePublicUserLoginByPublicUserId(publicUserId);

                //Delete the Lead Field Options
                leadFieldOptionDao.DeleteLeadFieldOptionListByPublicUserId(publicUserId);

                //Delete the Lead Fields
                leadFieldDao.DeleteLeadFieldsByPublicUserId(publicUserId);

                //Delete the Leads
                leadDao.DeleteLeadsByPublicUserId(publicUserId);

                //Delete the Article Comments
                articleCommentDao.DeleteArticleCommentsByPublicUserId(publicUserId);
                //Delete the Article Ratings.

                articleRatingDao.DeleteArticleRatingsByPublicUserId(publicUserId);
                //Delete the Tags.
                tagDao.DeleteTagsByPublicUserId(publicUserId);
                //Delete the PublicUserScore.
                publicUserScoreDao.DeletePublicUserScoreByPublicUserId(publicUserId);

                //delete the public user 
                publicUserDao.DeleteById(publicUserId);

                scope.Complete();
            }
        }

        /// <summary>
        /// To save the user site role information
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="siteId"></param>
        /// <param name="userRoles"></param>
        /// <param name="set"></param>
        public void SaveUserSiteRoleInformation(int userId, int siteId, UserRoleCollection userRoles, UserRoleCollection allSiteUserRoles)
        {
            // Per-site roles are replaced first. Every role of the user on siteId is deleted and
            // userRoles saved in their place, so an empty collection removes them all. userRoles
            // must not be null.
            using (TransactionScope scope = new TransactionScope())
            {
                IUserRoleDao userRoleDao = DaoFactory.CreateDao<IUserRoleDao>();
                userRoleDao.DeleteUserRolesForSite(userId, siteId);

                foreach (UserRole userRole in userRoles)
                {
                    userRoleDao.Save(userRole);
                }

                // When allSiteUserRoles is given, the user's roles without a site are replaced
                // too. Each one first goes through DeleteUserRolesAssignedToSites for the same
                // user and role. That runs after the per-site save above, so it acts on the rows
                // just written as well.
                if (allSiteUserRoles != null) {
                    userRoleDao.DeleteUserRolesForSite(userId, null);
                    foreach (UserRole userRole in allSiteUserRoles) {
                        userRoleDao.DeleteUserRolesAssignedToSites(userRole.UserId, userRole.RoleId);
                        userRoleDao.Save(userRole);
                    }
                }

                // All deletes and saves commit together; an exception anywhere leaves the previous
                // roles in place.
                scope.Complete();
            }
        }

        /// <summary>
        /// To get the subsystem operations based on the roleid
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public SubsystemOperationCollection GetSubsystemOperations(int roleId)
        {
            return DaoFactory.CreateDao<ISubsystemOperationDao>().GetSubsystemOperations(roleId);
        }

        /// <summary>
        /// To get Operation
        /// </summary>
        /// <param name="operationId"></param>
        /// <returns></returns>
        public Operation GetOperation(int operationId)
        {
            return DaoFactory.CreateDao<IOperationDao>().GetById(operationId);
        }

        /// <summary>
        /// To get Subsystem by subsystemId
        /// </summary>
        /// <param name="subsystemId"></param>
        /// <returns></returns>
        public Subsystem GetSubsystem(int subsystemId)
        {
            return DaoFactory.CreateDao<ISubsystemDao>().GetById(subsystemId);
        }

        /// <summary>
        /// To delete subsystem operation
        /// </summary>
        /// <param name="subsystemId"></param>
        /// <param name="operationId"></param>
        public void DeleteSubsystemOperation(int subsystemOperationId)
        {
            DaoFactory.CreateDao<ISubsystemOperationDao>().DeleteById(subsystemOperationId);
        }

        /// <summary>
        /// To get the Subsystems
        /// </summary>
        /// <returns></returns>
        public SubsystemCollection GetSubsystems()
        {
            return DaoFactory.CreateDao<ISubsystemDao>().GetSubsystems();
        }

        /// <summary>
        /// To Get the Operations based on the roleId, subsystemId
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="subsystemId"></param>
        /// <returns></returns>
        public OperationCollection GetOperations(int roleId, int subsystemId)
        {
            return DaoFactory.CreateDao<IOperationDao>().GetOperations(roleId, subsystemId);
        }
                

        /// <summary>
        /// To Get the Operations based on the roleId, subsystemId
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="subsystemId"></param>
        /// <returns></returns>
        public OperationCollection GetOperations(int subsystemId)
        {
            return DaoFactory.CreateDao<IOperationDao>().GetOperations(subsystemId);
        }

        /// <summary>
        /// To get the RoleToSubsystemOperation based on the roleId, subsystemId, operationId
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="subsystemId"></param>
        /// <param name="operationId"></param>
        /// <returns></returns>
        public RoleToSubsystemOperation GetRoleToSubsystemOperation(int roleId, int subsystemId, int operationId)
        {
            return DaoFactory.CreateDao<IRoleToSubsystemOperationDao>().GetRoleToSubsystemOperation(roleId, subsystemId, operationId);
        }

        /// <summary>
        /// To delete the RoleToSubsystemOperation based on the roleId, subsystemId, operationId
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="subsystemId"></param>
        /// <param name="operationId"></param>
        public void DeleteRoleToSubsystemOperation(int roleToSubsystemOperationId)
        {
            DaoFactory.CreateDao<IRoleToSubsystemOperationDao>().DeleteById(roleToSubsystemOperationId);
        }

        /// <summary>
        /// To get the SubsystemOperation based on the roleId, subsystemId, operationId
        /// </summary>
        /// <param name="subsystemId"></param>
        /// <param name="operationId"></param>
        /// <returns></returns>
        public SubsystemOperation GetSubsystemOperation(int subsystemId, int operationId)
        {
            return DaoFactory.CreateDao<ISubsystemOperationDao>().GetSubsystemOperation(subsystemId, operationId);
        }

        /// <summary>
        /// To Save RoleToSubsystemOperation
        /// </summary>
        /// <param name="roleToSubsystemOperation"></param>
        public void SaveRoleToSubsystemOperation(RoleToSubsystemOperation roleToSubsystemOperation)
        {
            DaoFactory.CreateDao<IRoleToSubsystemOperationDao>().Save(roleToSubsystemOperation);
        }

        /// <summary>
        /// To Delete Role for a specified user.
        /// </summary>
        /// <param name="userId"></param>
        public void DeleteRolesForUser( int userId)
        {
            DaoFactory.CreateDao<IUserRoleDao>().DeleteRolesForUser(userId);
        }

        /// <summary>
        /// To save the user with the user role
        /// </summary>
        /// <param name="user"></param>
        /// <param name="userRoles"></param>
        public void SaveUser(User user, UserRoleCollection userRoles)
        {
            // The user is saved first so user.Id is available to stamp on each role. Roles are
            // added, not replaced, so existing roles of the user stay. A null collection saves
            // just the user.
            using (TransactionScope scope = new TransactionScope())
            {
                DaoFactory.CreateDao<IUserDao>().Save(user);
                if (userRoles != null)
                {
                    IUserRoleDao userRoleDao = DaoFactory.CreateDao<IUserRoleDao>();
                    foreach (UserRole userRole in userRoles)
                    {
                        userRole.UserId = user.Id;
                        userRoleDao.Save(userRole);
                    }
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Deletes all AspNetMemberships which do not belong to any admin user.
        /// </summary>
        public void DeleteAllAspNetMembershipsWithoutAdminUser() {
            DaoFactory.CreateDao<IUserDao>().DeleteAllAspNetMembershipsWithoutAdminUser();
        }

        /// <summary>
        /// Deletes all AspNetUsers which do not belong to any admin user.
        /// </summary>
        public void DeleteAllAspNetUsersWithoutAdminUser() {
            DaoFactory.CreateDao<IUserDao>().DeleteAllAspNetUsersWithoutAdminUser();
        }

        /// <summary>
        /// To save the RoleToSubsystemOperation
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="subsystemId"></param>
        /// <param name="addOperations"></param>
        /// <param name="deleteOperations"></param>
        public bool SaveRoleToSubsystemOperations(RoleToSubsystemOperationCollection addRoleToSubsystemOperations, RoleToSubsystemOperationCollection deleteRoleToSubsystemOperations)
        {
            // Either returns true or throws; false is never returned. Both collections must be
            // non-null. Adds run before deletes, and all commit together.
            bool result = false;
            using (TransactionScope scope = new TransactionScope())
            {
                foreach (RoleToSubsystemOperation roleToSubsystemOperation in addRoleToSubsystemOperations)
                {
                    SaveRoleToSubsystemOperation(roleToSubsystemOperation);
                }

                foreach (RoleToSubsystemOperation roleToSubsystemOperation in deleteRoleToSubsystemOperations)
                {
                    DeleteRoleToSubsystemOperation(roleToSubsystemOperation.Id);
                }

                scope.Complete();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// To Delete a domain user group
        /// </summary>
        /// <param name="adgroupRoleId"></param>
        public void DeleteADGroupRole(int adgroupRoleId)
        {
            DaoFactory.CreateDao<IADGroupRoleDao>().DeleteById(adgroupRoleId);
        }

        /// <summary>
        /// To Delete the role based on the RoleId
        /// </summary>
        /// <param name="roleId"></param>
        public void DeleteRoleInformation(int roleId)
        {
            IRoleToSubsystemOperationDao roleToSubsystemOperationDao = DaoFactory.CreateDao<IRoleToSubsystemOperationDao>();
            IUserRoleDao userRoleDao = DaoFactory.CreateDao<IUserRoleDao>();
            IRoleDao roleDao = DaoFactory.CreateDao<IRoleDao>();
            // Operation links and user assignments are removed before the role itself, in one
            // transaction.
            using (TransactionScope scope = new TransactionScope())
            {
                //Delete the Role to subsystem Operation
                roleToSubsystemOperationDao.DeleteRoleToSubsystemOperations(roleId);

                //Delete the user Role based on the RoleId
                userRoleDao.DeleteUserRolesByRoleId(roleId);

                //Delete the Role
                roleDao.DeleteById(roleId);

                scope.Complete();
            }
        }

        /// <summary>
        /// To get the User Information Collection
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="endRowIndex"></param>
        /// <returns>UserInformationCollection</returns>
        public UserInformationCollection GetUserInformationCollection(int? siteId, int startRowIndex, int endRowIndex)
        {
            IUserDao userDao = DaoFactory.CreateDao<IUserDao>();
            UserInformationCollection userInformationCollection = new UserInformationCollection();
            UserCollection userCollection = null;

            // With no siteId, super users are left out and each user's roles are not filtered by
            // site.
            if (!siteId.HasValue)
            {
                userCollection = userDao.GetUserListWithoutSuperUser(startRowIndex, endRowIndex);
            }
            else
            {
                userCollection = userDao.GetUsers(siteId.Value, startRowIndex, endRowIndex);
            }
            userInformationCollection.TotalCount = userCollection.TotalCount;

            foreach (User tempUser in userCollection)
            {
                RoleInformationCollection roleInformationCollection = GetRoleInformationCollection(siteId, tempUser.Id);

                UserInformation userInformation = new UserInformation(tempUser, roleInformationCollection);
                userInformationCollection.Add(userInformation);
            }
           return userInformationCollection;
        }

        /// <summary>
        /// To get the Role Information Collection
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public RoleInformationCollection GetRoleInformationCollection(int? siteId, int userId)
        {
            // Roles are read for all sites and filtered below. Each kept role costs one more query
            // for its Role.
            IUserRoleDao userRoleDao = DaoFactory.CreateDao<IUserRoleDao>();
            IRoleDao roleDao = DaoFactory.CreateDao<IRoleDao>();
            UserRoleCollection userRoles = userRoleDao.GetUserRoles(userId);
            RoleInformationCollection roleInformationCollection = new RoleInformationCollection();
            foreach (UserRole userRole in userRoles)
            {
                if (siteId != null) {
                    // With a siteId, a role is kept when its SiteId equals siteId or is null. For
                    // siteId 3, roles on site 3 and roles without a site are kept, and a role on
                    // site 5 is skipped. With a null siteId every role is kept.
                    if ((siteId != null && (siteId != userRole.SiteId)) && userRole.SiteId != null) {
                        continue;
                    }
                }

                RoleInformation roleInformation = new RoleInformation();
                roleInformation.UserRole = userRole;
                roleInformation.Role = roleDao.GetById(userRole.RoleId);

                roleInformationCollection.Add(roleInformation);
            }

            return roleInformationCollection;
        }

        /// <summary>
        /// To get the UserRoles based on the userId
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public UserRoleCollection GetUserRoles(int userId)
        {
            return DaoFactory.CreateDao<IUserRoleDao>().GetUserRoles(userId);
        }

        /// <summary>
        /// To get the enable user roles
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public UserRoleCollection GetEnableUserRoles(int userId)
        {
            // A user role is kept when its Role is in the list and enabled; the UserRole's own
            // Enabled flag is not consulted. The role list is loaded once for all of the user's
            // roles.
            UserRoleCollection userRoles = GetUserRoles(userId);
            RoleCollection roles = GetRolesList();
            UserRoleCollection enabledUserRoles = new UserRoleCollection();
            foreach (UserRole userRole in userRoles)
            {
                if (roles.Where(r => (r.Id == userRole.RoleId && r.Enabled)).Count() > 0)
                {
                    enabledUserRoles.Add(userRole);
                }
            }
            return enabledUserRoles;
        }

        /// <summary>
        /// To get the enable User Roles
        /// </summary>
        /// <param name="roles"></param>
        /// <returns></returns>
        public UserRoleCollection GetEnableADUserRoles(ADGroupRoleCollection domainUserGroups)
        {
            // Builds unsaved UserRole objects with no UserId. Enabled is copied from the group
            // mapping, so disabled mappings are included with Enabled false.
            UserRoleCollection enabledUserRoles = new UserRoleCollection();
            foreach (ADGroupRole adgroupRole in domainUserGroups)
            {
                UserRole userRole = new UserRole();
                userRole.RoleId = adgroupRole.RoleId;
                if (adgroupRole.SiteId.HasValue)
                    userRole.SiteId = adgroupRole.SiteId;
                userRole.Enabled = adgroupRole.Enabled;
                enabledUserRoles.Add(userRole);
            }
            return enabledUserRoles;
        }

        /// <summary>
        /// To get the user AD group Role mappings
        /// </summary>
        /// <param name="domainUserGroups"></param>
        /// <returns></returns>
        public ADGroupRoleCollection GetUserADGroupRoleMappings(ReadOnlyCollection<string> domainUserGroups)
        {
            IADGroupRoleDao aDGroupRoleListDao = DaoFactory.CreateDao<IADGroupRoleDao>();
            StringBuilder sbGroups = new StringBuilder();
            foreach (string group in domainUserGroups)
            {
                sbGroups.Append(group).Append(',');
            }

            // Group names are joined with commas and the trailing comma removed, so "Sales" and
            // "Ops" become "Sales,Ops". At least one group is required: with none the builder is
            // empty and Remove(-1, 1) throws ArgumentOutOfRangeException.
            return aDGroupRoleListDao.GetADGroupRoleListByGroups(sbGroups.Remove(sbGroups.Length - 1, 1).ToString());
        }

        /// <summary>
        /// To get the users assigned to site
        /// </summary>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public UserCollection GetUsersAssignedToSite(int siteId)
        {
            return DaoFactory.CreateDao<IUserDao>().GetUsersAssignedToSite(siteId);
        }

        /// <summary>
        /// To get all users assigned to site.
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <returns></returns>
        public UserCollection GetAllUsersAssignedToSite(int siteId)
        {
            return DaoFactory.CreateDao<IUserDao>().GetAllUsersAssignedToSite(siteId);
        }

        /// <summary>
        /// To Get the Public User Collection
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public PublicUserInformationCollection GetPublicUserInformation(int siteId, int startIndex, int endIndex)
        {
            PublicUserCollection publicUsers = DaoFactory.CreateDao<IPublicUserDao>().GetPublicUsers(siteId, startIndex, endIndex);
            PublicUserInformationCollection publicUserInformationCollection = new PublicUserInformationCollection();
            IPublicUserProfileDao publicUserProfileDao = DaoFactory.CreateDao<IPublicUserProfileDao>();
            foreach (PublicUser tempPublicUser in publicUsers)
            {
                PublicUserInformation publicUserInformation = new PublicUserInformation();
                publicUserInformation.User = tempPublicUser;
                publicUserInformation.Profile = publicUserProfileDao.GetProfile(tempPublicUser.Id);
                publicUserInformation.Fields.AddRange(GetPublicUserFieldInformation(tempPublicUser.Id));
                publicUserInformationCollection.Add(publicUserInformation);
            }
            return publicUserInformationCollection;
        }

        /// <summary>
        /// to get the pagedPublicUser collection
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        public PublicUserCollection GetPublicUsersWithPaging(int siteId, int startIndex, int endIndex, string email)
        {
            return DaoFactory.CreateDao<IPublicUserDao>().GetPublicUsersWithPaging(siteId, startIndex, endIndex, email);
        }

        /// <summary>
        /// To Get the Public User for the siteId
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        public PublicUser GetPublicUser(int siteId, string email)
        {
            return DaoFactory.CreateDao<IPublicUserDao>().GetPublicUser(siteId, email);
        }

        /// <summary>
        /// To get the public user information based on thesiteId and modified since
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="modifiedSince"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public PublicUserInformationCollection GetModifiedPublicUserInformation(int siteId, DateTime modifiedSince, int startIndex, int endIndex)
        {
            PublicUserCollection publicUsers = DaoFactory.CreateDao<IPublicUserDao>().GetModifiedPublicUsers(siteId, modifiedSince, startIndex, endIndex);
            PublicUserInformationCollection publicUserInformationCollection = new PublicUserInformationCollection();
            IPublicUserProfileDao publicUserProfileDao = DaoFactory.CreateDao<IPublicUserProfileDao>();
            foreach (PublicUser tempPublicUser in publicUsers)
            {
                PublicUserInformation publicUserInformation = new PublicUserInformation();
                publicUserInformation.User = tempPublicUser;
                publicUserInformation.Profile = publicUserProfileDao.GetProfile(tempPublicUser.Id);
                publicUserInformation.Fields.AddRange(GetPublicUserFieldInformation(tempPublicUser.Id));
                publicUserInformationCollection.Add(publicUserInformation);
            }
            return publicUserInformationCollection;
        }

        /// <summary>
        /// To save the Field to Field Mapping
        /// </summary>
        /// <param name="userFieldInformation"></param>
        /// <param name="publicUserFieldInformationCollection"></param>
        private void SaveFieldToFieldMappings(PublicUserFieldInformation userFieldInformation, PublicUserFieldInformationCollection publicUserFieldInformationCollection)
        {
            // For every FieldToField whose source is this field, this writes the destination field
            // for the same user. Its options are the ones the option mappings translate from this
            // field's selected options.
            FieldService fieldService = ServiceFactory.CreateService<FieldService>();
            foreach (FieldToField fieldToField in fieldService.GetFieldToFieldMapping(userFieldInformation.UserField.FieldId))
            {
                bool isRelated = true;
                
                //Check if the related field has been updated
                if (fieldToField.PrerequisiteFieldId.HasValue)
                {
                    // A mapping is skipped only when it names both a prerequisite field and a
                    // prerequisite option, and that option is not selected on that field in the
                    // same collection. A prerequisite field with no option id sets no condition,
                    // and neither does a mapping with no prerequisite.
                    if (fieldToField.PrerequisiteFieldOptionId.HasValue)
                    {
                        // Only the first entry for the prerequisite field is checked.
                        PublicUserFieldInformation relatedUserFieldInformation = publicUserFieldInformationCollection.Where(f => (f.UserField.FieldId == fieldToField.PrerequisiteFieldId.Value)).FirstOrDefault();
                        if (relatedUserFieldInformation != null)
                        {
                            if (relatedUserFieldInformation.UserFieldOptions.Where(fo => (fo.FieldOptionId == fieldToField.PrerequisiteFieldOptionId.Value)).FirstOrDefault() == null)
                            {
                                isRelated = false;
                            }
                        }
                        else
                        {
                            isRelated = false;
                        }
                    }
                }

                if (isRelated)
                {
                    PublicUserFieldInformation userFieldInfo = new PublicUserFieldInformation();
                    // The destination is always flagged IsFieldOption and belongs to the same user
                    // as the source field.
                    userFieldInfo.UserField = new PublicUserField() { FieldId = fieldToField.DestinationFieldId, IsFieldOption = true, PublicUserId = userFieldInformation.UserField.PublicUserId };

                    //Copy the FieldOption for UserFieldInformation Collection.
                    GetRelatedPublicUserFieldOptions(fieldToField.SourceFieldId, fieldToField.DestinationFieldId, fieldService, userFieldInfo, userFieldInformation.UserFieldOptions);
                    // Reuses the Id of a stored destination field so it is updated rather than
                    // inserted again.
                    PublicUserField existingPublicUserField = GetPublicUserField(userFieldInfo.UserField.PublicUserId, userFieldInfo.UserField.FieldId);
                    if (existingPublicUserField != null)
                    {
                        userFieldInfo.UserField.Id = existingPublicUserField.Id; //Set the id
                    }                    
                    
                    SavePublicUserField(userFieldInfo.UserField);

                    if (userFieldInfo.UserFieldOptions != null)
                    {
                        foreach (PublicUserFieldOption userFieldOption in userFieldInfo.UserFieldOptions)
                        {
                            userFieldOption.PublicUserFieldId = userFieldInfo.UserField.Id; //Copy the id
                            // An option is inserted only when the destination field does not
                            // already store the same FieldOptionId. Options already there are
                            // never removed here, so repeated saves only add. Each check queries
                            // the stored options again.
                            if (GetPublicUserFieldOptions(userFieldOption.PublicUserFieldId).FirstOrDefault(pufo => (pufo.FieldOptionId == userFieldOption.FieldOptionId)) == null) {
                                userFieldOption.Enabled = true;
                                SavePublicUserFieldOption(userFieldOption);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copy Public User Field Options.
        /// </summary>
        /// <param name="fieldId">Source FieldId</param>
        /// <param name="relatedFieldId">Destinatio FieldId</param>
        /// <param name="fieldService">Field Service</param>
        /// <param name="userFieldInfo">UserFieldinformation Composite entity</param>
        /// <param name="sourceFieldOptions">Field Option Collection</param>
        public void GetRelatedPublicUserFieldOptions(int fieldId, int relatedFieldId, FieldService fieldService, PublicUserFieldInformation userFieldInfo, PublicUserFieldOptionCollection sourceFieldOptions)
        {

            // Only selected source options that have a mapping produce a destination option, and a
            // source option mapped to several destinations adds each one. New options are appended
            // without a PublicUserFieldId, which the caller fills in.
            foreach (FieldOptionToFieldOption fieldOptionToFieldOption in fieldService.GetFieldOptionMappings(fieldId, relatedFieldId))
            {
                if (sourceFieldOptions.Where(sfo => (sfo.FieldOptionId == fieldOptionToFieldOption.SourceFieldOptionId)).FirstOrDefault() != null)
                {
                    PublicUserFieldOption userFieldOption = new PublicUserFieldOption();
                    userFieldOption.FieldOptionId = fieldOptionToFieldOption.DestinationFieldOptionId;
                    userFieldInfo.UserFieldOptions.Add(userFieldOption);
                }
            }
        }

        /// <summary>
        /// to Get the Features Removed from the Email Subscription
        /// </summary>
        /// <param name="publicUserId"></param>
        /// <param name="fieldId"></param>
        /// <returns></returns>
        public void DeleteUserSubscriptions(int publicUserId, int fieldId)
        {
            // Clears the stored options of the field but keeps the field row. An unknown user or
            // field does nothing.
            if (GetPublicUser(publicUserId) != null) {
                //Get the PublicUserField information.
                PublicUserField existingPublicUserField = GetPublicUserField(publicUserId, fieldId);
                if (existingPublicUserField != null) {
                    //Delete all Field Options.
                    DeletePublicUserFieldOptionByPublicUserFieldId(existingPublicUserField.Id);
                }
            }
        }

        /// <summary>
        /// Gets the public user profile by user id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PublicUserProfile GetPublicUserProfileByUserId(int id)
        {
            return DaoFactory.CreateDao<IPublicUserProfileDao>().GetProfile(id);
        }

        /// <summary>
        /// Gets the public users by bulk email type id and site id.
        /// </summary>
        /// <param name="bulkEmailTypeId">The bulk email type id.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns></returns>
        public PublicUserCollection GetPublicUserByBulkEmailTypeIdSiteId(int bulkEmailTypeId, int siteId, int pageSize, int pageIndex) {
            return DaoFactory.CreateDao<IPublicUserDao>().GetPublicUserByBulkEmailTypeIdSiteId(bulkEmailTypeId, siteId, pageSize, pageIndex);
        }

        /// <summary>
        /// Gets the public user profile info by bulk email type id and site id.
        /// </summary>
        /// <param name="bulkEmailTypeId">The bulk email type id.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns></returns>
        public PublicUserProfileInformationCollection GetPublicUserProfileInfoByBulkEmailTypeIdSiteId(int bulkEmailTypeId, int siteId, int pageSize, int pageIndex) {
            return DaoFactory.CreateDao<IPublicUserProfileDao>().GetPublicUserProfileInformationByBulkEmailTypeIdSiteId(bulkEmailTypeId, siteId, pageSize, pageIndex);
        }

        /// <summary>
        /// Gets the public user profile info by Site Id.
        /// </summary>
        /// <param name="siteId">Site Id.</param>
        /// <returns></returns>
        public PublicUserProfileInformationCollection GetPublicUserProfileInfoBySiteId(int siteId, int pageSize, int pageIndex) {
            return DaoFactory.CreateDao<IPublicUserProfileDao>().GetPublicUserProfileInformationBySiteId(siteId, pageSize, pageIndex);
        }

        /// <summary>
        /// Gets the public user profile information for public users collection.
        /// </summary>
        /// <param name="publicUsers">The public users.</param>
        /// <returns></returns>
        public PublicUserProfileInformationCollection GetPublicUserProfileInfoForPublicUsers(PublicUserCollection publicUsers) {
            // A user without a profile still gets an entry holding only id and email.
            PublicUserProfileInformationCollection profiles = new PublicUserProfileInformationCollection();

            foreach (PublicUser publicUser in publicUsers) {
                PublicUserProfileInformation publicUserProfileInfo = new PublicUserProfileInformation();
                publicUserProfileInfo.PublicUserId = publicUser.Id;
                publicUserProfileInfo.Email = publicUser.Email;
                PublicUserProfile userProfile = GetPublicUserProfileByUserId(publicUser.Id);
                if (userProfile != null) {
                    publicUserProfileInfo.AddressLine1 = userProfile.AddressLine1;
                    publicUserProfileInfo.AddressLine2 = userProfile.AddressLine2;
                    publicUserProfileInfo.City = userProfile.City;
                    publicUserProfileInfo.Company = userProfile.Company;
                    publicUserProfileInfo.CountryId = userProfile.CountryId;
                    publicUserProfileInfo.FirstName = userProfile.FirstName;
                    publicUserProfileInfo.LastName = userProfile.LastName;
                    publicUserProfileInfo.PhoneNumber = userProfile.PhoneNumber;
                    publicUserProfileInfo.PostalCode = userProfile.PostalCode;
                    publicUserProfileInfo.Salutation = userProfile.Salutation;
                    publicUserProfileInfo.State = userProfile.State;
                }
                profiles.Add(publicUserProfileInfo);
            }
            return profiles;
        }

        /// <summary>
        /// To Get the State List
        /// </summary>
        /// <returns></returns>
        public StateCollection GetStates()
        {
            return DaoFactory.CreateDao<IStateDao>().GetStateCollection();
        }

        /// <summary>
        /// To get the Country List for the countryId
        /// </summary>
        /// <param name="countryId"></param>
        /// <returns></returns>
        public StateCollection GetStatesByCountryId(int countryId)
        {
            return DaoFactory.CreateDao<IStateDao>().GetStateCollectionByCountryId(countryId);
        }

        /// <summary>
        /// To Save the Region
        /// </summary>
        /// <param name="region">region</param>
        /// <returns></returns>
        public bool SaveRegion(Region region)
        {
            DaoFactory.CreateDao<IRegionDao>().Save(region);
            return true;
        }

        /// <summary>
        /// To save the Region Location List
        /// </summary>
        /// <param name="regionLocation"></param>
        /// <returns></returns>
        public bool SaveRegionLocation(RegionLocation regionLocation)
        {
            DaoFactory.CreateDao<IRegionLocationDao>().Save(regionLocation);
            return true;
        }

        /// <summary>
        /// To get the Region List based on the siteId
        /// </summary>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public RegionCollection GetRegionsBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetRegionCollectionBySiteId(siteId);
        }

        /// <summary>
        /// To get All the Region List
        /// </summary>
        /// <returns></returns>
        public RegionCollection GetAllRegions()
        {
            return DaoFactory.CreateDao<IRegionDao>().GetAllRegions();
        }

        /// <summary>
        /// To get the Regions information based on the siteId, pageSize, pageIndex
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public RegionCollection GetRegionsList(int siteId, int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetRegionsList(siteId, pageSize, pageIndex, sortBy, sortOrder);
        }

        /// <summary>
        /// To Get the Region by the region Id
        /// </summary>
        /// <param name="regionId"></param>
        /// <returns></returns>
        public Region GetRegionById(int regionId)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetById(regionId);
        }

        /// <summary>
        /// To Opt out the Public User
        /// </summary>
        /// <param name="email"></param>
        public void OptOutPublicUser(string email)
        {
            DaoFactory.CreateDao<IPublicUserDao>().OptOutPublicUser(email);
        }

        /// <summary>
        /// To Get the PublicUser Collection
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="numberOfDays"></param>
        /// <returns></returns>
        public PublicUserCollection GetPublicUserForDateRangeBySiteIdPageSizePageIndex(int siteId, int pageSize, int pageIndex, int numberOfDays)
        {
            return DaoFactory.CreateDao<IPublicUserDao>().GetPublicUserForDateRangeBySiteIdPageSizePageIndex(siteId, pageSize, pageIndex, numberOfDays);
        }

        /// <summary>
        /// To create the Registered users list for the last n days
        /// </summary>
        /// <param name="site"></param>
        /// <param name="excelFormat"></param>
        /// <param name="fileNamePrefix"></param>
        /// <param name="folderPath"></param>
        /// <param name="batchSize"></param>
        /// <param name="reportTitle"></param>
        /// <param name="groupingXML"></param>
        /// <param name="numberOfDays"></param>
        /// <returns></returns>
        public PublicUserDetailExcelSummary CreateRegisteredUserListExcelFile(Site site, string excelFormat, string fileNamePrefix, string folderPath, int batchSize, string reportTitle, string groupingXML, int numberOfDays)
        {
            // Any excelFormat other than exactly ".xlsx" produces an .xls file.
            string tempFileName = string.Empty;
            string extension = Excel2003Extension;
            string filePath = string.Empty;
            bool fileGenerated = false;
            //For each Site Create a Excel File
            int userCount = 0;
            if (excelFormat == Excel2007Extension)
            {
                extension = Excel2007Extension;
            }


            tempFileName = fileNamePrefix + site.Name + extension;
            // Spaces become underscores across the whole name, prefix included. Prefix "Daily
            // Users_", site "North Site" and ".xlsx" give "Daily_Users_North_Site.xlsx";
            // folderPath is left as is.
            tempFileName = tempFileName.Replace(' ', '_');
            filePath = Path.Combine(folderPath, tempFileName);
            // A file from an earlier run is removed first, so a failed run leaves no old report at
            // the path.
            DeletePreviousExcelFile(filePath);

            ExcelEngine excelEngine = null;
            IWorkbook workBook = null;
            try
            {
                excelEngine = new ExcelEngine();
                // Two sheets: index 0 holds the summary and index 1 the user rows.
                workBook = excelEngine.Excel.Workbooks.Create(2);
                if (extension ==  Excel2007Extension)
                {
                    workBook.Version = ExcelVersion.Excel2007;
                }
                else
                {
                    workBook.Version = ExcelVersion.Excel97to2003;
                }
                IWorksheet summarySheet = workBook.Worksheets[0];
                IWorksheet contentSheet = workBook.Worksheets[1];
                // The day count handed on is one less than the argument when it is positive, so 7
                // becomes 6. Zero and negative values are passed unchanged.
                if (numberOfDays > 0) {
                    numberOfDays = numberOfDays - 1;
                }
                userCount = RenderIncrementalPublicUserList(contentSheet, site.Id, batchSize, groupingXML, numberOfDays);
                // DateTime.Now is read after the user rows are rendered, so the summary's
                // "00:00:00 to" time is when rendering finished.
                RenderSummaryOfDailyRegisterdUsers(summarySheet, site, reportTitle, DateTime.Now, userCount);
                workBook.SaveAs(filePath);
                fileGenerated = true;
            }
            catch (ExcelWorkbookNotSavedException ex)
            {
                // Only a failed save is caught; the returned summary then has no FilePath, Site or
                // UserCount set. Other exceptions propagate after the workbook is closed.
                Log.Error(ex);
            }
            finally
            {
                workBook.Close();
                excelEngine.Dispose();
            }
            PublicUserDetailExcelSummary userDetailExcelSummary = new PublicUserDetailExcelSummary();
            // Callers can tell a failed run by the unset FilePath.
            if (fileGenerated)
            {
                userDetailExcelSummary.FilePath = filePath;
                userDetailExcelSummary.Site = site;
                userDetailExcelSummary.UserCount = userCount;
            }
            return userDetailExcelSummary;
        }

        /// <summary>
        /// To render the incremental Public User List
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="siteId"></param>
        /// <param name="batchSize"></param>
        /// <param name="groupingXML"></param>
        /// <param name="numberOfDays"></param>
        /// <returns></returns>
        private int RenderIncrementalPublicUserList(IWorksheet sheet, int siteId, int batchSize, string groupingXML, int numberOfDays)
        {
            // Row 1 is the header and user rows start at row 2. A field column is created the
            // first time any user has that field, so column order depends on which users come
            // first.
            Dictionary<int, int> fieldIDtoColumnMapping = new Dictionary<int, int>();
            XmlDocument xmlDocument = new XmlDocument();
            // External resources referenced from the grouping XML are not resolved while loading
            // it.
            xmlDocument.XmlResolver = null;
            if (!string.IsNullOrEmpty(groupingXML))
            {
                // An empty groupingXML leaves the document without nodes, which turns off all
                // grouping below.
                xmlDocument.LoadXml(groupingXML);
            }
            Dictionary<string, int> groupToColumnMapping = new Dictionary<string, int>();
            int rowIndex = 1;
            int iterator = InitializeExcelFile(sheet, xmlDocument, groupToColumnMapping,siteId);

            int pageIndex = 1;

            //Rendering contents

            int TotalPageCount;
            // Pages are 1-based, and the page count is recomputed from every page fetched.
            PublicUserCollection publicUserCollection = GetPublicUserForDateRangeBySiteIdPageSizePageIndex(siteId, batchSize, pageIndex, numberOfDays);
            TotalPageCount = GetTotalPageCount(publicUserCollection.TotalCount, batchSize);

            int rowCounter = 2;
            while (pageIndex <= TotalPageCount)
            {
                foreach (PublicUser user in publicUserCollection)
                {
                    InsertUserProfileDetails(sheet, user, rowCounter);
                    PublicUserFieldInformationCollection userFieldInfos = GetPublicUserFieldInformation(user.Id);

                    //Insert the Grouping Data.
                    Dictionary<string, List<int>> groupToFieldsMapping = new Dictionary<string, List<int>>();
                    // Grouping runs before the per-field loop because
                    // InsertGroupingDetailsIntoExcel removes grouped fields from userFieldInfos.
                    // Those fields therefore do not also get a column of their own. The mapping is
                    // rebuilt per user because it lists only fields that user has.
                    if (xmlDocument.HasChildNodes)
                    {
                        PopulateMappingsFromGroupingXML(groupToFieldsMapping, xmlDocument, userFieldInfos, siteId);
                        InsertGroupingDetailsIntoExcel(sheet, groupToFieldsMapping, groupToColumnMapping, userFieldInfos, rowCounter);
                    }

                    foreach (PublicUserFieldInformation userFieldInfo in userFieldInfos)
                    {
                        //Get the Field for the ID
                        Field field = _fieldService.GetFieldById(userFieldInfo.UserField.FieldId);
                        if (field != null)
                        {
                            if (!fieldIDtoColumnMapping.ContainsKey(field.Id))
                            {
                                // New field columns start at the column InitializeExcelFile
                                // returned, right after the mapping columns. The header cell goes
                                // in row 1 with the same style as the fixed headers.
                                fieldIDtoColumnMapping.Add(field.Id, iterator);
                                sheet.Range[rowIndex, iterator].Value = field.FieldText;
                                sheet.Range[rowIndex, iterator].ColumnWidth = 20.0;
                                sheet.Range[rowIndex, iterator].CellStyle.ColorIndex = ExcelKnownColors.Grey_40_percent;
                                sheet.Range[rowIndex, iterator].CellStyle.Font.Bold = true;
                                iterator++;
                            }
                            string userFieldValue = string.Empty;
                            // A field with stored options shows their values joined by "| ";
                            // otherwise it shows its FieldValue.
                            if (userFieldInfo.UserFieldOptions.Count > 0)
                            {
                                userFieldValue = GetUserFieldOptionsString(userFieldInfo.UserFieldOptions);
                            }
                            else
                            {
                                userFieldValue = userFieldInfo.UserField.FieldValue;
                            }
                            sheet.Range[rowCounter, fieldIDtoColumnMapping[field.Id]].Value = userFieldValue;
                        }
                    }
                    rowCounter++;
                }
                pageIndex++;
                // The next page is fetched even after the last one, and that fetch's TotalCount is
                // the value returned.
                publicUserCollection = GetPublicUserForDateRangeBySiteIdPageSizePageIndex(siteId, batchSize, pageIndex, numberOfDays);
                TotalPageCount = GetTotalPageCount(publicUserCollection.TotalCount, batchSize);
            }


            return publicUserCollection.TotalCount.Value;
        }

        /// <summary>
        /// To get the Grouping Details and insert it into the Excel
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="groupToFieldsMapping"></param>
        /// <param name="groupToColumnMapping"></param>
        /// <param name="userFieldInfos"></param>
        /// <param name="rowCounter"></param>
        private void InsertGroupingDetailsIntoExcel(IWorksheet sheet, Dictionary<string, List<int>> groupToFieldsMapping, Dictionary<string, int> groupToColumnMapping, PublicUserFieldInformationCollection userFieldInfos, int rowCounter)
        {
            //Insert grouping data into excel
            foreach (string group in groupToFieldsMapping.Keys)
            {
                // Each group cell lists "field - value" pairs joined by ";", e.g. "Color - Red|
                // Blue;Size - L". Fields with no text are left out.
                List<int> fieldIDs = groupToFieldsMapping[group];
                string userGroupingData = string.Empty;

                foreach (int fieldId in fieldIDs)
                {
                    Field field = _fieldService.GetFieldById(fieldId);
                    if (field != null)
                    {
                        PublicUserFieldInformation userFieldInfo = userFieldInfos.FirstOrDefault(ufi => (ufi.UserField.FieldId == field.Id));
                        // A matched field is removed from userFieldInfos even when its text is
                        // empty. This changes the collection the caller iterates afterwards.
                        if (userFieldInfo != null) {
                            string fieldText = string.Empty;
                            if (userFieldInfo.UserFieldOptions.Count > 0) {
                                fieldText = GetUserFieldOptionsString(userFieldInfo.UserFieldOptions);
                            }
                            else {
                                fieldText = userFieldInfo.UserField.FieldValue;
                            }
                            if (!string.IsNullOrEmpty(fieldText)) {
                                userGroupingData += field.FieldText + UserFieldAndOptionSeparator + fieldText + UserFieldWithOptionsDelimiter;
                            }
                            //Remove entry for a field after its data have been written.
                            userFieldInfos.Remove(userFieldInfo);
                        }
                    }
                }
                //Insert only if it has some data.
                if (!string.IsNullOrEmpty(userGroupingData))
                {
                    //Remove extra separator from last.
                    userGroupingData = userGroupingData.Substring(0, userGroupingData.Length - 1);
                    // Every label is in groupToColumnMapping because both maps are built from the
                    // same XPath over the same document and site. The one character trimmed above
                    // matches the length of UserFieldWithOptionsDelimiter.
                    sheet.Range[rowCounter, groupToColumnMapping[group]].Value = userGroupingData;
                }
            }
        }

        /// <summary>
        /// To populate the mappings from the grouping xml
        /// </summary>
        /// <param name="groupToFieldsMapping"></param>
        /// <param name="xmlDocument"></param>
        /// <param name="userFieldInfos"></param>
        /// <param name="siteId"></param>

        private void PopulateMappingsFromGroupingXML(Dictionary<string, List<int>> groupToFieldsMapping, XmlDocument xmlDocument, PublicUserFieldInformationCollection userFieldInfos, int siteId)
        {
            // Group names are the Label attributes, and a repeated Label throws ArgumentException.
            // Each Field is looked up by name on this site. Only fields the user actually has are
            // listed, so a group can end up empty.
            XmlNodeList mappingDetails = xmlDocument.SelectNodes("Sites/Site[@Id='" + siteId.ToString(CultureInfo.InvariantCulture) + "']/Mappings/Mapping");
            foreach (XmlNode node in mappingDetails)
            {
                string columnTitle = node.Attributes["Label"].Value;
                groupToFieldsMapping.Add(columnTitle, new List<int>());

                XmlNodeList fieldList = node.SelectNodes("Field");

                foreach (XmlNode field in fieldList)
                {
                    string fieldName = field.Attributes["FieldName"].Value;
                    Field tempField = _fieldService.GetFieldByName(fieldName, siteId);
                    if (tempField != null)
                    {
                        PublicUserFieldInformation userFieldInfo = userFieldInfos.FirstOrDefault(ufi => (ufi.UserField.FieldId == tempField.Id));
                        if (userFieldInfo != null)
                        {
                            groupToFieldsMapping[columnTitle].Add(userFieldInfo.UserField.FieldId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To get the Used Field options in the string format
        /// </summary>
        /// <param name="userFieldOptions"></param>
        /// <returns></returns>
        private string GetUserFieldOptionsString(PublicUserFieldOptionCollection userFieldOptions)
        {
            System.Text.StringBuilder sb = new StringBuilder();
            foreach (PublicUserFieldOption userFieldOption in userFieldOptions)
            {
                FieldOption fieldOption = _fieldService.GetFieldOption(userFieldOption.FieldOptionId);
                sb.Append(fieldOption.FieldOptionValue);
                sb.Append(UserFieldOptionDelimiter);
            }
            // Values are joined with "| " and the last two characters trimmed, so "Red| Blue| "
            // becomes "Red| Blue". Callers pass only collections with at least one option; an
            // empty one would give a negative length. Every FieldOptionId must resolve, because
            // the option is read without a null check.
            return sb.ToString(0, sb.Length - 2);
        }

        /// <summary>
        /// Inserts the user profile details.
        /// </summary>
        /// <param name="sheet">The sheet.</param>
        /// <param name="publicUser">The public user.</param>
        /// <param name="rowCounter">The row counter.</param>
        private void InsertUserProfileDetails(IWorksheet sheet, PublicUser publicUser, int rowCounter)
        {

            // The user must have a profile, because it is read without a null check. Salutation
            // and country names are written without the '=' replacement.
            PublicUserProfile publicUserProfile = GetUserProfile(publicUser.Id);
            LocationService locationService = ServiceFactory.CreateService<LocationService>();
            sheet.Range[rowCounter, (int)ExcelFileColumn.IdColumn].Value = publicUser.Id.ToString(CultureInfo.InvariantCulture);
            string salutationName = string.Empty;
            if (publicUserProfile.Salutation != null)
            {
                Salutation salutation = GetSalutation(publicUserProfile.Salutation.Value);
                if (salutation != null)
                {
                    salutationName = salutation.Text;
                }
            }
            sheet.Range[rowCounter, (int)ExcelFileColumn.SalutationColumn].Value = salutationName;
            sheet.Range[rowCounter, (int)ExcelFileColumn.FirstNameColumn].Value = ConvertIntoExcelTextFormat(publicUserProfile.FirstName);
            sheet.Range[rowCounter, (int)ExcelFileColumn.LastNameColumn].Value = ConvertIntoExcelTextFormat(publicUserProfile.LastName);
            sheet.Range[rowCounter, (int)ExcelFileColumn.EmailColumn].Value = ConvertIntoExcelTextFormat(publicUser.Email);
            sheet.Range[rowCounter, (int)ExcelFileColumn.Address1Column].Value = ConvertIntoExcelTextFormat(publicUserProfile.AddressLine1);
            sheet.Range[rowCounter, (int)ExcelFileColumn.Address2Column].Value = ConvertIntoExcelTextFormat(publicUserProfile.AddressLine2);
            sheet.Range[rowCounter, (int)ExcelFileColumn.CityColumn].Value = ConvertIntoExcelTextFormat(publicUserProfile.City);
            sheet.Range[rowCounter, (int)ExcelFileColumn.StateColumn].Value = ConvertIntoExcelTextFormat(publicUserProfile.State);
            if (publicUserProfile.CountryId.HasValue)
            {
                // The Country cell stays blank when the profile has no CountryId. A CountryId that
                // does not resolve is read without a null check.
                Country country = locationService.GetCountry(publicUserProfile.CountryId.Value);
                sheet.Range[rowCounter, (int)ExcelFileColumn.CountryColumn].Value = country.Name;
            }
            sheet.Range[rowCounter, (int)ExcelFileColumn.PostalCodeColumn].Value = ConvertIntoExcelTextFormat(publicUserProfile.PostalCode);
            sheet.Range[rowCounter, (int)ExcelFileColumn.CompanyColumn].Value = ConvertIntoExcelTextFormat(publicUserProfile.Company);
        }

        /// <summary>
        /// Gets the countries.
        /// </summary>
        /// <param name="regionId">The region id.</param>
        /// <returns></returns>
        public CountryCollection GetCountries(int regionId) {
            return DaoFactory.CreateDao<ICountryDao>().GetCountries(regionId);
        }

        /// <summary>
        /// Gets the public users by email.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <returns></returns>
        public PublicUserCollection GetPublicUsersByEmail(string email)
        {
            return DaoFactory.CreateDao<IPublicUserDao>().GetPublicUsersByEmail(email);
        }

        /// <summary>
        /// Determines whether the specified userId is a superAdmin for a site.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>
        /// <c>true</c> if the specified userId is a superAdmin for a site; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSiteSuperAdmin(int loggedInUserId)
        {
            // When no role named SiteSuperAdmin is enabled, every user counts as a site super
            // admin. Otherwise the user must hold that role through an enabled role. The name
            // comparison is case-sensitive.
            bool result = false;

            //first check whether SiteSuperAdmin role if enabled
            bool isSiteSuperAdminRoleEnabled = false;
            foreach (Role role in GetRolesList())
            {
                if (role.Name == SiteSuperAdmin && role.Enabled)
                {
                    isSiteSuperAdminRoleEnabled = true;                    
                }
            }

            //means SiteSuperAdmin role is enabled
            if (isSiteSuperAdminRoleEnabled)
            {
                foreach (UserRole userRole in GetEnableUserRoles(loggedInUserId))
                {
                    if (GetRole(userRole.RoleId).Name == SiteSuperAdmin)
                    {
                        result = true;
                    }
                }
            }
            else //if not enabled then determine whether user is siteadmin to authorize
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Site super admin role name.
        /// </summary>
        /// <returns></returns>
        public string SiteSuperAdminRoleName()
        {
            return SiteSuperAdmin;
        }

        /// <summary>
        /// Authenticates the specified login.
        /// </summary>
        /// <param name="login">The login.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public bool Authenticate(PublicUserLogin login, string password)
        {
            bool result = false;
            // Logins of Configuration.LorbetixSiteId last modified before
            // Configuration.LorbetixMigratedDate are checked against ASP.NET Membership, and their
            // stored Password is not consulted. On success the password is hashed with
            // HashPassword and saved on the login, so it matches the comparison used for every
            // other login.
            if (login.SiteId == Configuration.LorbetixSiteId && login.Modified < Configuration.LorbetixMigratedDate) {
                if (Membership.ValidateUser(login.Email, password)) {
                    login.Password = HashPassword(password);
                    DaoFactory.CreateDao<IPublicUserLoginDao>().Save(login);

                    result = true;
                }
            } else if (login.Password == HashPassword(password)) {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Unsubscribes the soft bounced subscribers.
        /// </summary>
        /// <param name="optoutLimit"></param>
        public void UnsubscribeSoftBouncedSubscribers(int optoutLimit)
        {
            DaoFactory.CreateDao<IPublicUserDao>().UnsubscribeSoftBouncedSubscribers(optoutLimit);
        }

        
        /// <summary>
        /// Opts out the public users.
        /// </summary>
        /// <param name="emails"></param>
        public void OptOutPublicUsers(string emails)
        {
            DaoFactory.CreateDao<IPublicUserDao>().OptOutPublicUsers(emails);
        }

        /// <summary>
        /// Gets the public user email optouts for public user.
        /// </summary>
        /// <param name="publicUserId"></param>
        /// <returns></returns>
        public PublicUserEmailOptOutCollection GetPublicUserEmailOptoutsForPublicUser(int publicUserId)
        {
            return DaoFactory.CreateDao<IPublicUserEmailOptOutDao>().GetPublicUserEmailOptoutsForPublicUser(publicUserId);
        }

        /// <summary>
        /// To get the User Information Collection
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns>UserInformationCollection</returns>
        public UserInformationCollection GetUserInformationCollection(AdminUserListQueryParameter parameter)
        {
            IUserDao userDao = DaoFactory.CreateDao<IUserDao>();
            UserInformationCollection userInformationCollection = new UserInformationCollection();
            UserCollection userCollection = null;

            userCollection = userDao.GetUserCollection(parameter); ;

            userInformationCollection.TotalCount = userCollection.TotalCount;

            foreach (User tempUser in userCollection)
            {
                RoleInformationCollection roleInformationCollection = GetRoleInformationCollection(parameter.SiteId, tempUser.Id);
                UserInformation userInformation = new UserInformation(tempUser, roleInformationCollection);
                userInformationCollection.Add(userInformation);
            }
            return userInformationCollection;
        }

        /// <summary>
        /// Creates the HMAC hash for public user.
        /// </summary>
        /// <param name="publicUser">The public user.</param>
        /// <param name="secretKey">The secret key.</param>
        /// <returns></returns>
        public string CreateHMACHashForPublicUser(PublicUser publicUser, string secretKey)
        {
            // The message is the id, "|", then the stored email, in UTF-8. UrlTokenEncode gives
            // URL-safe Base64 ending in a padding-count digit. Underscores are then removed, so
            // the result can be compared but not decoded.
            byte[] key = Encoding.UTF8.GetBytes(secretKey);
            byte[] text = Encoding.UTF8.GetBytes(publicUser.Id + "|" + publicUser.Email);
            HMACSHA1 hmac = new HMACSHA1(key);
            return HttpServerUtility.UrlTokenEncode(hmac.ComputeHash(text)).Replace("_", string.Empty);
        }

        /// <summary>
        /// Authenticates the public user with has.
        /// </summary>
        /// <param name="publicUserId">The public user id.</param>
        /// <param name="hash">The hash.</param>
        /// <param name="secretKey">The secret key.</param>
        /// <returns></returns>
        public PublicUser AuthenticatePublicUserWithHMACHash(string email, int publicUserId, string hash, string secretKey)
        {
            bool isValidHash = false;
            PublicUser publicUser = GetPublicUser(publicUserId);
            // The email check ignores case, but the hash is recomputed from the stored email
            // exactly as it is. A hash issued before the stored email changed no longer matches.
            // Null is returned when any check fails.
            if (publicUser != null && publicUser.Email.ToLower(CultureInfo.InvariantCulture) == email.ToLower(CultureInfo.InvariantCulture) && CreateHMACHashForPublicUser(publicUser, secretKey) == hash)
            {
                isValidHash = true;
            }
            PublicUser result = null;
            if (isValidHash) 
                result = publicUser;
            return result;
        }
        /// <summary>
        /// Gets the public user field information.
        /// </summary>
        /// <param name="publicUserId">The public user id.</param>
        /// <returns></returns>
        public Dictionary<int, PublicUserFieldInformationCollection> GetKeyedPublicUserFieldInfo(string publicUserIds)
        {
            // Fields of all listed users come from one query and options of all those fields from
            // a second, instead of queries per user. Fields without options get an empty option
            // collection. Keys are the user ids returned by the field query.
            Dictionary<int, PublicUserFieldInformationCollection> userFieldInfos = new Dictionary<int, PublicUserFieldInformationCollection>();

            IPublicUserFieldDao publicUserFieldDao = DaoFactory.CreateDao<IPublicUserFieldDao>();
            IPublicUserFieldOptionDao publicUserFieldOptionDao = DaoFactory.CreateDao<IPublicUserFieldOptionDao>();
            Dictionary<int, PublicUserFieldCollection> publicUserFields = publicUserFieldDao.GetPublicUserFieldsOfUsers(publicUserIds);
            PublicUserFieldCollection fieldOptionCollection = new PublicUserFieldCollection();

            foreach (KeyValuePair<int, PublicUserFieldCollection> kvp in publicUserFields)
            {
                fieldOptionCollection.AddRange(kvp.Value);
            }
            string ids = StringHelper.GetCommaSeparatedString(fieldOptionCollection, x => x.Id);
            Dictionary<int, PublicUserFieldOptionCollection> publicUserFieldOptions = publicUserFieldOptionDao.GetPublicUserFieldOptionsOfUserFields(ids);


            foreach (KeyValuePair<int, PublicUserFieldCollection> kvp in publicUserFields)
            {
                PublicUserFieldInformationCollection publicUserFieldInformationCollection = new PublicUserFieldInformationCollection();
                foreach (PublicUserField field in kvp.Value)
                {
                    PublicUserFieldInformation publicUserFieldInformation = new PublicUserFieldInformation();
                    publicUserFieldInformation.UserField = field;
                    if (publicUserFieldOptions.ContainsKey(field.Id))
                    {
                        publicUserFieldInformation.UserFieldOptions.AddRange(publicUserFieldOptions[field.Id]);
                    }
                    publicUserFieldInformationCollection.Add(publicUserFieldInformation);
                }
                userFieldInfos.Add(kvp.Key, publicUserFieldInformationCollection);
            }
            return userFieldInfos;
        }

        /// <summary>
        /// Gets the Salutation by Salutaion Text info.
        /// </summary>
        /// <param name="salutaionText">Salutation Text Name.</param>
        /// <returns>Salutation entity object.</returns>
        public Salutation GetSalutationBySalutaionText(string salutaionText)
        {
            return DaoFactory.CreateDao<ISalutationDao>().GetSalutationBySalutationText(salutaionText);
        }

        /// <summary>
        /// To get all the users for the rapid web admin.
        /// </summary>
        /// <returns>UserCollection object.</returns>
        public UserCollection GetAllUsers()
        {
            return DaoFactory.CreateDao<IUserDao>().GetAllUsers();
        }

        /// <summary>
        /// To get the public user score collection for the publicuserid
        /// </summary>
        /// <param name="publicUserid"></param>
        /// <returns></returns>
        public PublicUserScore GetPublicUserScoreByPublicUserId(int publicUserid) {
            return DaoFactory.CreateDao<IPublicUserScoreDao>().GetPublicUserScoreByPublicUserId(publicUserid);
        }

        /// <summary>
        /// To save the user score
        /// </summary>
        /// <param name="publicUserScore"></param>
        public void SavePublicUserScore(PublicUserScore publicUserScore)
        {
            DaoFactory.CreateDao<IPublicUserScoreDao>().Save(publicUserScore);
        }
        /// <summary>
        /// To depreciate the public user score
        /// </summary>
        /// <param name="userId"></param>
        public void DepreciatePublicUserScore(float depreciationRate, int window, int batchSize) {
            DaoFactory.CreateDao<IPublicUserScoreDao>().DepreciatePublicUserScore(depreciationRate,window, batchSize);
        }
        /// <summary>
        /// To opt out a public user if reaches a threshold.
        /// </summary>
        /// <param name="userId"></param>
        public void OptOutPublicUserByScore(int optOutScore, int batchSize)
        {
            DaoFactory.CreateDao<IPublicUserScoreDao>().OptOutPublicUserByScore(optOutScore, batchSize);
        }

        public string ProcessUserRegistrationHtmlTemplate(int publicUserId, string userProfileUrl, string userPassword, string emailTemplate)
        {
            string processedString = string.Empty;
            Hashtable context = new Hashtable();

            // Returns an empty string when publicUserId is not positive or userProfileUrl is
            // empty. The template sees "userDetail", "siteDetail" and "util".
            if (publicUserId > 0 && !string.IsNullOrEmpty(userProfileUrl))
            {
                LoadUserRegistrationEmailContext(publicUserId, userProfileUrl, userPassword, context);
                context.Add("util", new ScriptingContentHelper());
                processedString = ProcessEmailTemplate(emailTemplate, context);
            }
            
            return processedString;
        }

        public void LoadUserRegistrationEmailContext(
           int publicUserId,
           string userProfileUrl,
           string userPassword,
           Hashtable context)
        {
            // The user must exist, because SiteId is read without a null check.
            PublicUser user = GetPublicUser(publicUserId);

            UserDetail userDetail = new UserDetail(publicUserId, userProfileUrl, userPassword);
            SiteDetail siteDetail = new SiteDetail(user.SiteId);

            // Hashtable.Add throws on a duplicate key, so the passed context must not already hold
            // "userDetail" or "siteDetail".
            context.Add("userDetail", userDetail);
            context.Add("siteDetail", siteDetail);
        }

        public string ProcessEmailTemplate(
                   string emailTemplateString,
                   Hashtable context)
        {
            string processedTemplateString = string.Empty;

            // An empty template or empty context yields an empty string. Template errors are
            // logged and also yield an empty string; other exceptions propagate.
            if (!string.IsNullOrEmpty(emailTemplateString) && context != null && context.Count > 0)
            {
                Processor htmlProcessor = new Processor();
                try
                {
                    processedTemplateString = htmlProcessor.Process(emailTemplateString, context);
                }
                catch (TemplateProcessException ex)
                {
                    Log.Error(ex);
                }
            }

            return processedTemplateString;
        }

        /// <summary>
        /// Gets the public user profiles.
        /// </summary>
        /// <param name="publicUserIds">The public user ids.</param>
        /// <returns></returns>
        public Dictionary<int, PublicUserProfile> GetPublicUserProfiles(string publicUserIds)
        {
            return DaoFactory.CreateDao<IPublicUserProfileDao>().GetPublicUserProfiles(publicUserIds);
        }

        /// <summary>
        /// Gets the public user nicknames.
        /// </summary>
        /// <param name="publicUserIds">The public user ids.</param>
        /// <returns></returns>
        public Dictionary<int, PublicUserNickname> GetPublicUserNicknames(string publicUserIds)
        {
            return DaoFactory.CreateDao<IPublicUserNicknameDao>().GetPublicUserNicknames(publicUserIds);
        }

        /// <summary>
        /// Validates the password regex.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public bool ValidatePasswordRegex(string password, string regexPattern)
        {
            if (string.IsNullOrEmpty(regexPattern))
            {
                // With no pattern, 4 to 25 characters other than a newline pass: "abc" fails and
                // "abcd" passes. A custom pattern without ^ and $ can match just part of the
                // password.
                regexPattern = "^.{4,25}$";
            }

            Regex passwordRegex = new Regex(regexPattern);
            return passwordRegex.Match(password).Success;
        }

        /// <summary>
        /// Updates the last login attempt.
        /// </summary>
        /// <param name="authenticated">if set to <c>true</c> [authenticated].</param>
        /// <param name="email">The email.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="attemptLimit">The attempt limit.</param>
        /// <param name="timeDifference">The time difference.</param>
        /// <returns></returns>
        public bool UpdateLastLoginAttempt(bool authenticated, string email, int siteId, int attemptLimit, int timeDifference)
        {
            // A zero attemptLimit or timeDifference means the default applies, so 0 gives 5
            // attempts within a 15-minute window. Any other value, negative ones included, is used
            // as given.
            int limit = (attemptLimit == 0) ? DefaultAttempLimit : attemptLimit;
            int timeLimit = (timeDifference == 0) ? DefaultTimeLimit : timeDifference;
            bool isLocked = false;
            PublicUserLogin publicUserLogin = GetPublicUserLogin(email, siteId);

            // lastLoginAttemptTime ends up holding the end of the current window, not the last
            // attempt itself. A last attempt at 10:00 with a 15-minute limit gives 10:15. It stays
            // DateTime.MinValue when there is no login or no recorded attempt.
            DateTime lastLoginAttemptTime = DateTime.MinValue;
            if (publicUserLogin != null) {
                if (publicUserLogin.LastLoginAttemptTime.HasValue) {
                    lastLoginAttemptTime = publicUserLogin.LastLoginAttemptTime.Value.AddMinutes(timeLimit);
                }
            }

            // A successful login resets the counter and stamps the time but leaves IsLocked
            // untouched, so a locked login stays locked. This branch dereferences publicUserLogin,
            // so an authenticated call requires a login to exist for the email and site.
            if (authenticated) {
                publicUserLogin.LoginAttempts = 0;
                publicUserLogin.LastLoginAttemptTime = DateTime.Now;
                SavePublicUserLogin(publicUserLogin);
            } else if (publicUserLogin != null) {

                // A failure inside the current window, or the first failure ever recorded, adds to
                // the count. The login locks only when the count goes past the limit, so with the
                // default limit of 5 the sixth failure within 15 minutes locks it.
                if (!publicUserLogin.LastLoginAttemptTime.HasValue || DateTime.Now < lastLoginAttemptTime) {
                    publicUserLogin.LoginAttempts = publicUserLogin.LoginAttempts + 1;
                    publicUserLogin.LastLoginAttemptTime = DateTime.Now;

                    if (publicUserLogin.LoginAttempts > limit) {
                        publicUserLogin.IsLocked = true;
                    }
                } else if (!publicUserLogin.IsLocked && DateTime.Now > lastLoginAttemptTime) {
                    publicUserLogin.LoginAttempts = 1;
                    publicUserLogin.LastLoginAttemptTime = DateTime.Now;
                } else {
                    // A locked login outside the window keeps counting and stays locked; nothing
                    // in this method ever clears IsLocked.
                    publicUserLogin.LoginAttempts = publicUserLogin.LoginAttempts + 1;
                    publicUserLogin.LastLoginAttemptTime = DateTime.Now;
                }
                SavePublicUserLogin(publicUserLogin);
                isLocked = publicUserLogin.IsLocked;
            }

            // False when no login matches the email and site, because IsLocked is only read in the
            // failure branch for an existing login.
            return isLocked;
        }

        /// <summary>
        /// Determines whether [is user locked] [the specified email].
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>
        /// 	<c>true</c> if [is user locked] [the specified email]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsUserLocked(string email, int siteId)
        {
            PublicUserLogin publicUserLogin = GetPublicUserLogin(email, siteId);
            // An unknown email on the site counts as not locked.
            if (publicUserLogin == null)
            {
                return false;
            }
            else
            {
                return publicUserLogin.IsLocked;
            }
        }

        /// <summary>To update the user two factor auth status.</summary>
        /// <param name="userId">User Id.</param>
        /// <param name="isEnabled">Enabled/Disabled.</param>
        public void UpdateUserTwoFactorAuthStatus(int userId, bool isEnabled)
        {           
            DaoFactory.CreateDao<IUserDao>().UpdateUserTwoFactorAuthStatus(userId, isEnabled);
        }

        /// <summary>To save user token.</summary>
        /// <param name="userToken">User Token.</param>
        public void SaveUserToken(UserToken userToken)
        {
            DaoFactory.CreateDao<IUserTokenDao>().Save(userToken);
        }

        /// <summary>To delete user auth token.</summary>
        /// <param name="Id">Id.</param>
        public void DeleteUserAuthToken(int userId)
        {
            DaoFactory.CreateDao<IUserTokenDao>().DeleteById(userId);
        }

        /// <summary>To get user auth token for user.</summary>
        /// <param name="Id">Id.</param>
        /// <returns>User token entity.</returns>
        public UserToken GetAuthTokenForUser(int Id)
        {
            return DaoFactory.CreateDao<IUserTokenDao>().GetById(Id);
        }

        public UserToken GetAuthTokenForUserByUserId(int userId)
        {
            return DaoFactory.CreateDao<IUserTokenDao>().GetAuthTokenForUserByUserId(userId);
        }

        #endregion
    }
}
