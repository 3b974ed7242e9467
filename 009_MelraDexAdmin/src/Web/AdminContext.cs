/*
 * Keeps per-session admin state: the logged-in user, the selected site and a permission table
 * built from the user's roles, all stored in the ASP.NET session under one key. Create must run
 * before the static checks, because Current reads the context back from the session and is null
 * until then. In the permission table, site id 0 stands for roles with no site, so a grant under 0
 * applies to every site. IsAuthorized lets super users and View operations through. Otherwise it
 * checks the site-0 entry first and then the entry for the current Site.
 */
using System;
using System.Linq;
using System.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Data.Collections;


namespace MelraDex.Admin.Web
{
    public class AdminContext
    {
        /// <summary>
        /// Create writes the context to the session under this key and Current reads it back.
        /// </summary>
        private const string ContextKey = "AdminContext";
        /// <summary>
        /// Built once in Create, with one entry per site id, where 0 means all sites.
        /// </summary>
        private SiteSubsystemOperationsCollection _permissions;
        /// <summary>
        /// Only the three-argument Create sets this, so it is null otherwise, and HasSiteADMapping
        /// checks for that.
        /// </summary>
        private ADGroupRoleCollection _adgroupRole;

        /// <summary>
        /// Instances come only from Create, which also stores them in the session.
        /// </summary>
        private AdminContext()
        {
        }

        /// <summary>
        /// Overwrites any earlier context in the session. Site and the password flags start at
        /// their defaults, so Site stays null until something such as PageBase sets it.
        /// </summary>
        public static void Create(User user, UserRoleCollection userRoles, ADGroupRoleCollection adGroupRole)
        {
            AdminContext context = new AdminContext();

            context.LoggedUser = user;
            context._permissions = CreatePermissionTable(userRoles);
            context._adgroupRole = adGroupRole;            

            HttpContext.Current.Session[ContextKey] = context;
        }
        /// <summary>
        /// Same as the other overload but without AD group mappings, which leaves _adgroupRole
        /// null.
        /// </summary>
        public static void Create(User user, UserRoleCollection userRoles)
        {
            AdminContext context = new AdminContext();

            context.LoggedUser = user;
            context._permissions = CreatePermissionTable(userRoles);


            HttpContext.Current.Session[ContextKey] = context;
        }
        
        public static AdminContext Current
        {
            // The "as" cast yields null when the session has no entry under the key.
            get { return HttpContext.Current.Session[ContextKey] as AdminContext; }
        }

        public Site Site { get; set; }

        public User LoggedUser { get; set; }

        public bool IsUserPasswordChangeRequired { get; set; }
        public int DaysLeftToChangePassword { get; set; }

        /// <summary>
        /// False when there is no context; otherwise it reads the flag from LoggedUser.
        /// </summary>
        public static bool IsSuperUser
        {
            get
            {
                bool isSuperUser = false;

                if (AdminContext.Current != null)
                {
                    isSuperUser = AdminContext.Current.LoggedUser.IsSupperUser;
                }

                return isSuperUser;
            }
        }

        /// <summary>
        /// Any entry for site 0 or for siteId counts, even one with no operations. For example, a
        /// user whose only role has a null SiteId gets entry 0 and therefore has a role on every
        /// site.
        /// </summary>
        public static bool HasSiteRole(int siteId)
        {
            bool hasSiteRole = false;

            if (AdminContext.Current != null)
            {
                if (AdminContext.Current._permissions.Where<SiteSubsystemOperations>(P => P.SiteId == 0 || P.SiteId == siteId).Count() > 0)
                {
                    hasSiteRole = true;
                }
            }

            return hasSiteRole;
        }
        /// <summary>
        /// A mapping with a null SiteId counts for every site; the result is false when no mappings
        /// were passed to Create.
        /// </summary>
        public static bool HasSiteADMapping(int siteId)
        {
            bool hasSiteMapping = false;

            if (AdminContext.Current != null)
            {
                if (AdminContext.Current._adgroupRole != null && AdminContext.Current._adgroupRole.Where<ADGroupRole>(P => (P.SiteId == null || P.SiteId == siteId)).Count() > 0)
                {
                    hasSiteMapping = true;
                }
            }

            return hasSiteMapping;
        }
        public static bool IsAuthorized(AdminSubsystem subsystem, AdminOperation operation)
        {
            bool isAuthorized = false;

            // View is granted to everyone, whatever roles they hold.
            if (IsSuperUser || operation == AdminOperation.View)
            {
                isAuthorized = true;
            }
            else
            {
                // With no site selected, a non-super user is denied everything except View.
                if (AdminContext.Current.Site != null)
                {
                    isAuthorized = IsAuthorized(0, subsystem, operation);

                    // if not authorized for all sites, then check specific permissions for current site.
                    if (!isAuthorized)
                    {
                        isAuthorized = IsAuthorized(AdminContext.Current.Site.Id, subsystem, operation);
                    }
                }
            }

            return isAuthorized;
        }

        /// <summary>
        /// Looks only at the first entry whose SiteId matches exactly, and the operation must be
        /// listed under that subsystem.
        /// </summary>
        private static bool IsAuthorized(int siteId, AdminSubsystem subsystem, AdminOperation operation)
        {
            bool isAuthorized = false;

            SiteSubsystemOperations permission = AdminContext.Current._permissions.FirstOrDefault(p => p.SiteId == siteId);

            if (permission != null && permission.AllowedSubsystemOperations.ContainsKey(subsystem) && permission.AllowedSubsystemOperations[subsystem].Contains(operation))
            {
                isAuthorized = true;
            }

            return isAuthorized;
        }

        /// <summary>
        /// Null roles give an empty table, which denies every non-View operation to non-super
        /// users. For example, role A with a null site fills entry 0 and role B for site 5 fills
        /// entry 5.
        /// </summary>
        private static SiteSubsystemOperationsCollection CreatePermissionTable(UserRoleCollection userRoles)
        {
            SiteSubsystemOperationsCollection permissions = new SiteSubsystemOperationsCollection();

            if (userRoles != null)
            {
                UserService userService = ServiceFactory.CreateService<UserService>();

                foreach (UserRole userRole in userRoles)
                {
                    int siteId = 0;
                    if (userRole.SiteId.HasValue)
                    {
                        siteId = userRole.SiteId.Value;
                    }

                    // Reusing the existing entry lets several roles for the same site merge their
                    // operations into one object.
                    SiteSubsystemOperations permission = permissions.FirstOrDefault(p => p.SiteId == siteId);

                    if (permission == null)
                    {
                        permission = new SiteSubsystemOperations(siteId);
                    }

                    // Fetches the operations from the service once per role.
                    foreach (SubsystemOperation subsystemOp in userService.GetSubsystemOperations(userRole.RoleId))
                    {
                        // Eg: Subsystem Leads and Operation Access
                        permission.AddAllowedSubsystemOperation(subsystemOp.Subsystem, subsystemOp.Operation);
                    }

                    permissions.Add(permission);
                }                
            }

            return permissions;
        }
    }
}
