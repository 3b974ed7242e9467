<%@ Application Language="C#" %>
<script runat="server">
    // Application start: Core's StructureMap registrations (the Rapid repositories and services).
    protected void Application_Start(object sender, EventArgs e)
    {
        MelraDex.Core.Services.Bootstrapper.BootstrapStructureMap();
    }
</script>
