<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>MelraDex admin: session expired</title></head>
<body>
    <h1>Your session has expired</h1>
    <p><a href="<%= ResolveUrl("~/Default.aspx") %>">Start again</a></p>
</body>
</html>
