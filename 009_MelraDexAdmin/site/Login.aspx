<%@ Page Language="C#" %>
<script runat="server">
    // Sign-in against the forms credentials of web.config; then to Default.aspx, which sets up the
    // signed-in admin user's AdminContext and goes on to the page first asked for.
    protected string Message = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.HttpMethod == "POST")
        {
            string userName = Request.Form["user"];
            if (FormsAuthentication.Authenticate(userName, Request.Form["password"]))
            {
                FormsAuthentication.SetAuthCookie(userName, false);
                string url = "~/Default.aspx";
                string returnUrl = Request.QueryString["ReturnUrl"];
                if (!string.IsNullOrEmpty(returnUrl) && !returnUrl.ToLowerInvariant().Contains("default.aspx"))
                {
                    url += "?redirectUrl=" + HttpUtility.UrlEncode(returnUrl);
                }
                Response.Redirect(url);
            }
            Message = "Unknown user or wrong password.";
        }
    }
</script>
<!DOCTYPE html>
<html>
<head><title>MelraDex admin: sign in</title></head>
<body>
    <h1>Sign in</h1>
    <p class="message"><%= HttpUtility.HtmlEncode(Message) %></p>
    <form method="post" action="">
        <label>User <input type="text" name="user" /></label>
        <label>Password <input type="password" name="password" /></label>
        <input type="submit" value="Sign in" />
    </form>
</body>
</html>
