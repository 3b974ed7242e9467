<%@ Control Language="C#" Inherits="MelraDex.Web.UI.ModuleBase" %>
<%-- The access code of a blocked visitor (SpiderManagementHandler sets it before the ForbiddenAccess page loads). --%>
<% if (!string.IsNullOrEmpty(MelraDex.Web.SiteContext.Current.RequestInfoAccessCode)) { %>
<p class="access-code">Access code: <%= MelraDex.Web.SiteContext.Current.RequestInfoAccessCode %></p>
<% } %>
