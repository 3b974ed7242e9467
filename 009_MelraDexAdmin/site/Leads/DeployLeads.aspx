<%@ Page Language="C#" Inherits="MelraDex.Admin.Web.UI.PageBase" %>
<script runat="server">
    // Opened only by a user allowed Lead/Deploy on the current site (PageBase refuses the others).
    protected override AdminSubsystem Subsystem { get { return AdminSubsystem.Lead; } }
    protected override AdminOperation Operation { get { return AdminOperation.Deploy; } }
</script>
<!DOCTYPE html>
<html>
<head><title>MelraDex admin: Deploy leads</title></head>
<body>
    <h1>Deploy leads</h1>
    <p>Leads of site <%= SiteId %> to send to their vendors.</p>
    <p><a href="<%= ResolveUrl("~/Default.aspx") %>">Back to the menu</a></p>
</body>
</html>
