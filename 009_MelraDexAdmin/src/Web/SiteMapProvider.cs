using System;
using System.Web;
using System.Xml.XPath;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Admin.Web
{
    //This is replacing the default SiteMap object with our custom version
    public class SiteMapProvider : System.Web.XmlSiteMapProvider
    {
        //This function will be used to get if the menu must be displayed or not
        public override bool IsAccessibleToUser(HttpContext context,
                                                System.Web.SiteMapNode node)
        {
            bool display;

            string subsystem = node["subsystem"];
            string operation = node["operation"];

            // A node without both subsystem and operation attributes, or any node while security
            // trimming is off, is always shown.
            if (string.IsNullOrEmpty(subsystem) || string.IsNullOrEmpty(operation) || !SecurityTrimmingEnabled)
            {
                display = true;
            }
            else
            {
                try
                {
                    // Attribute values must be AdminSubsystem and AdminOperation member names.
                    AdminSubsystem adminSubsystem = (AdminSubsystem)Enum.Parse(typeof(AdminSubsystem), subsystem);
                    AdminOperation adminOperation = (AdminOperation)Enum.Parse(typeof(AdminOperation), operation);

                    // the grant is true only if the user has the subsystem role with this operation
                    display = AdminContext.IsAuthorized(adminSubsystem, adminOperation);
                }
                catch (Exception ex)
                {
                    // A bad attribute or a failed permission check raises an error instead of
                    // hiding the node.
                    throw new ArgumentException("Error checking user permissions for site map node.", ex);
                }
            }

            return display;
        }

      
    }
}
