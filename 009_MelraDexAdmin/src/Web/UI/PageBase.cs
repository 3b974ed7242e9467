/*
 * A base for admin pages that ties each request to the session's AdminContext and checks access
 * before the page runs. OnPreInit redirects expired sessions and picks the site from the session
 * or from the sid query string. It also sets up the cache context for that site and throws
 * UnauthorizedPageAccessException when the page's Subsystem and Operation are not granted. OnInit
 * then sends pages other than the add-site and default pages to Default.aspx while no site is
 * chosen, passing the current URL along.
 */
using System;
using System.Web.UI;
using System.Linq;
using System.Web;
using System.Globalization;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Caching;

namespace MelraDex.Admin.Web.UI
{
    public abstract class PageBase : System.Web.UI.Page
    {
        /// <summary>
        /// Throws if no context or no site exists, since Site is dereferenced directly.
        /// </summary>
        public int SiteId
        {
            get { return AdminContext.Current.Site.Id; }
        }

        protected abstract AdminSubsystem Subsystem { get; }
        protected abstract AdminOperation Operation { get; }

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);

            string sessionTimeout = "~/SessionTimeout.aspx";

            // A new session that still carries an ASP.NET session cookie means the earlier session
            // has ended, so the user is sent to the timeout page.
            if (HttpContext.Current != null && this.Session.IsNewSession && Request.Cookies.AllKeys.Contains("ASP.NET_SessionId"))
            {
                Response.Redirect(sessionTimeout);
            }

            // Needs an AdminContext in the session; the site id, formatted invariantly, names the
            // cache context.
            if (AdminContext.Current.Site != null)
            {
                CacheContext.Create(AdminContext.Current.Site.Id.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                // A site found through the query string is stored in the session so later pages
                // reuse it. For example, ?sid=5 selects site 5 if it exists, while a non-numeric
                // or unknown id leaves Site null.
                string querystringSiteId = "sid";
                if (!string.IsNullOrEmpty(Request.QueryString[querystringSiteId]))
                {
                    int siteId = 0;
                    if (Int32.TryParse(Request.QueryString[querystringSiteId], out siteId))
                    {
                        // get site information fom database
                        Site site = ServiceFactory.CreateService<SiteService>().GetSite(siteId);
                        if (site != null)
                        {
                            AdminContext.Current.Site = site;
                            CacheContext.Create(AdminContext.Current.Site.Id.ToString(CultureInfo.InvariantCulture));
                        }
                    }
                }
            }

            // check user has permissions to view this page?
            if (!AdminContext.IsAuthorized(this.Subsystem, this.Operation))
            {
                // This check runs after site selection because IsAuthorized looks up the current
                // site's grants.
                throw new UnauthorizedPageAccessException("You are not authorized to perform this operation.");
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // if site context is null, redirect the current page to default.aspx page

            if (!Request.Url.AbsoluteUri.ToLowerInvariant().Contains("addsite.aspx"))
            {
                // The URL checks are case-insensitive substring matches on the full URL.
                if (AdminContext.Current.Site == null && !Request.Url.AbsoluteUri.ToLowerInvariant().Contains("default.aspx"))
                {
                
                    if (Request.QueryString != null)
                    {
                        // The original raw URL is encoded into redirectUrl so Default.aspx can
                        // receive it.
                        Response.Redirect("~/Default.aspx?redirectUrl=" + HttpUtility.UrlEncode(Request.RawUrl));
                    }
                    else
                    {
                        Response.Redirect("~/Default.aspx");
                    }
                }
            }
        }
    }
}
