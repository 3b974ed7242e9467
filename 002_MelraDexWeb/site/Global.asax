<%@ Application Language="C#" %>
<%@ Import Namespace="System.Web.Configuration" %>
<script runat="server">
    // Application start: the StructureMap container of Core's services.
    void Application_Start(object sender, EventArgs e)
    {
        MelraDex.Core.Services.Bootstrapper.BootstrapStructureMap();
        HttpCapabilitiesBase.BrowserCapabilitiesProvider = new AppBrowsersCapabilitiesProvider();
    }

    // Mono's default provider copies only the capabilities of the App_Browsers files into Request.Browser, not
    // their control adapters; this one hands on the browser that the files make, adapters included.
    class AppBrowsersCapabilitiesProvider : HttpCapabilitiesProvider
    {
        public override HttpBrowserCapabilities GetBrowserCapabilities(HttpRequest request)
        {
            return (HttpBrowserCapabilities)HttpCapabilitiesBase.GetConfigCapabilities(null, request);
        }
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
