<%@ Page Language="C#" %>
<%@ Import Namespace="MelraDex.Core.Data.Collections" %>
<script runat="server">
    // Sets up the signed-in admin user's AdminContext (once a session), the site chosen with ?sid=,
    // and shows the menu of the site map, less the nodes that the user may not open.
    protected SiteCollection Sites;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (AdminContext.Current == null)
        {
            UserService userService = ServiceFactory.CreateService<UserService>();
            User user = userService.GetUser(new Guid(Context.User.Identity.Name));
            if (user == null)
            {
                FormsAuthentication.SignOut();
                throw new UnauthorizedPageAccessException("No admin user " + Context.User.Identity.Name + ".");
            }
            AdminContext.Create(user, userService.GetUserRoles(user.Id, null));
        }

        int siteId;
        if (int.TryParse(Request.QueryString["sid"], out siteId))
        {
            AdminContext.Current.Site = ServiceFactory.CreateService<SiteService>().GetSite(siteId);
        }

        string redirectUrl = Request.QueryString["redirectUrl"];
        if (AdminContext.Current.Site != null && !string.IsNullOrEmpty(redirectUrl) && redirectUrl.StartsWith("/"))
        {
            Response.Redirect(redirectUrl);
        }

        Sites = ServiceFactory.CreateService<SiteService>().GetSitesSorted();
    }
</script>
<!DOCTYPE html>
<html>
<head><title>MelraDex admin</title></head>
<body>
    <p class="user">Signed in: <%= HttpUtility.HtmlEncode(AdminContext.Current.LoggedUser.FirstName + " " + AdminContext.Current.LoggedUser.LastName) %>
        <% if (AdminContext.IsSuperUser) { %>(super user)<% } %></p>
    <p class="site">Site: <%= AdminContext.Current.Site == null ? "none chosen" : HttpUtility.HtmlEncode(AdminContext.Current.Site.Name) %></p>
    <ul class="sites">
    <% foreach (Site site in Sites) { %>
        <li><a href="<%= ResolveUrl("~/Default.aspx") %>?sid=<%= site.Id %><%= string.IsNullOrEmpty(Request.QueryString["redirectUrl"]) ? "" : "&amp;redirectUrl=" + HttpUtility.UrlEncode(Request.QueryString["redirectUrl"]) %>"><%= HttpUtility.HtmlEncode(site.Name) %></a></li>
    <% } %>
    </ul>
    <ul class="menu">
    <% foreach (SiteMapNode node in SiteMap.RootNode.ChildNodes) { %>
        <li><a href="<%= ResolveUrl(node.Url) %>"><%= HttpUtility.HtmlEncode(node.Title) %></a></li>
    <% } %>
    </ul>
</body>
</html>
