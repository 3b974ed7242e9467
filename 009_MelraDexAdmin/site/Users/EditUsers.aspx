<%@ Page Language="C#" Inherits="MelraDex.Admin.Web.UI.PageBase" %>
<script runat="server">
    // Opened only by a user allowed User/Edit on the current site (PageBase refuses the others).
    protected override AdminSubsystem Subsystem { get { return AdminSubsystem.User; } }
    protected override AdminOperation Operation { get { return AdminOperation.Edit; } }
</script>
<!DOCTYPE html>
<html>
<head><title>MelraDex admin: Edit users</title></head>
<body>
    <h1>Edit users</h1>
    <p>Admin users and their roles.</p>
    <p><a href="<%= ResolveUrl("~/Default.aspx") %>">Back to the menu</a></p>
</body>
</html>
