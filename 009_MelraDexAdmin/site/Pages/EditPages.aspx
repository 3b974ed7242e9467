<%@ Page Language="C#" Inherits="MelraDex.Admin.Web.UI.PageBase" %>
<script runat="server">
    // Opened only by a user allowed Page/Edit on the current site (PageBase refuses the others).
    protected override AdminSubsystem Subsystem { get { return AdminSubsystem.Page; } }
    protected override AdminOperation Operation { get { return AdminOperation.Edit; } }
</script>
<!DOCTYPE html>
<html>
<head><title>MelraDex admin: Edit pages</title></head>
<body>
    <h1>Edit pages</h1>
    <p>Pages of site <%= SiteId %>.</p>
    <p><a href="<%= ResolveUrl("~/Default.aspx") %>">Back to the menu</a></p>
</body>
</html>
