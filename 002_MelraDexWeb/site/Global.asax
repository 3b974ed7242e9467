<%@ Application Language="C#" %>
<script runat="server">
    // Application start: the StructureMap container of Core's services.
    void Application_Start(object sender, EventArgs e)
    {
        MelraDex.Core.Services.Bootstrapper.BootstrapStructureMap();
    }

    // The script and style combiners cache their output per site (SetVaryByCustom("SiteId")).
    public override string GetVaryByCustomString(HttpContext context, string custom)
    {
        if (custom == MelraDex.Web.Helpers.VaryByCustomKeys.SiteId)
        {
            var siteContext = MelraDex.Web.SiteContext.Current;
            return siteContext == null ? string.Empty : siteContext.Site.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        return base.GetVaryByCustomString(context, custom);
    }
</script>
