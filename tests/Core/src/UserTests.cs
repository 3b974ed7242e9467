/*
 * Saves an admin user with one role on site 1 and reads back the user, the role and operations of
 * that role, then saves a public user and checks sign-in by HMAC hash. The hash is created under
 * one secret, and the sign-ins below show which changes to e-mail and secret are refused.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Admin users with their roles and permissions, and a public user signed in by its HMAC hash, through
    /// UserService on the MariaDB stand-in.
    /// </summary>
    public class UserTests
    {
        [Fact]
        public void AnAdminUserIsSavedWithItsRoleAndAPublicUserSignsInOnlyWithItsHash()
        {
            var userService = ServiceFactory.CreateService<UserService>();

            // A new Guid for each run keeps the link to the ASP.NET user unique.
            Guid aspNetUserId = Guid.NewGuid();
            var user = new User { AspnetUserId = aspNetUserId, FirstName = "Hanna", LastName = "Helper", EmailHtml = true,
                                  StatusTypeId = UserStatusType.Status1, CountryId = 2, Enabled = true };
            userService.SaveUser(user, new UserRoleCollection { new UserRole { RoleId = 3, SiteId = 1, Enabled = true } });

            User saved = userService.GetUser(user.Id);
            Assert.Equal("Hanna", saved.FirstName);
            Assert.Equal(aspNetUserId, saved.AspnetUserId);
            Assert.Equal(3, Assert.Single(userService.GetUserRoles(user.Id, 1)).RoleId);
            Assert.Contains(userService.GetSubsystemOperations(3),
                            o => o.Subsystem == AdminSubsystem.Page && o.Operation == AdminOperation.Edit);

            var publicUser = new PublicUser { SiteId = 1, Email = "buyer@example.com", Enabled = true };
            userService.SavePublicUser(publicUser);
            string hash = userService.CreateHMACHashForPublicUser(publicUser, "secret");

            // The e-mail differs from the saved one only in case and is still accepted.
            Assert.Equal(publicUser.Id, userService.AuthenticatePublicUserWithHMACHash("Buyer@example.com", publicUser.Id, hash, "secret").Id);
            // Same e-mail, id and hash, but another secret: no user.
            Assert.Null(userService.AuthenticatePublicUserWithHMACHash(publicUser.Email, publicUser.Id, hash, "another secret"));
            // Same id, hash and secret, but another e-mail: no user.
            Assert.Null(userService.AuthenticatePublicUserWithHMACHash("someone.else@example.com", publicUser.Id, hash, "secret"));
        }
    }
}
