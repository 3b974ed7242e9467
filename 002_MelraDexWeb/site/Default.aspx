<%@ Page Language="C#" Inherits="MelraDex.Web.UI.PageBase" %>
<%@ Register TagPrefix="vp" Namespace="MelraDex.Web.UI" Assembly="MelraDex.Web" %>
<%@ Import Namespace="MelraDex.Core.Data.CompositeEntities" %>
<%@ Import Namespace="MelraDex.Core.Services" %>
<script runat="server">
    // Every rewrite lands here. The rewriter has loaded the page (SiteContext.LoadPage); "pageid" names
    // it otherwise. The page's template (~/Templates/<Template>.ascx) holds a placeholder per pane; each
    // top-level module instance goes into its pane, and containers add their own children.
    protected MelraDex.Core.Data.Entities.Page CurrentPage;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        var siteContext = SiteContext.Current;
        if (siteContext.CurrentPage == null)
        {
            siteContext.LoadPage(int.Parse(Request.QueryString["pageid"]));
        }
        CurrentPage = siteContext.CurrentPage;

        var mediaService = ServiceFactory.CreateService<MediaService>();
        var template = (TemplateBase)LoadControl(mediaService.GetAppRelativeTemplateFolderPath() + "/" + CurrentPage.Template + ".ascx");
        template.PageBase = this;
        templateHolder.Controls.Add(template);

        var modules = ServiceFactory.CreateService<ModuleService>().GetModuleInformationHierarchy(siteContext.Site.Id, CurrentPage.Id);
        foreach (ModuleInformation information in modules)
        {
            if (!information.Instance.Enabled || (information.Definition.IsContainer && information.EmptyContainer()))
            {
                continue;
            }

            var module = LoadControl(information.Definition.ControlName) as ModuleBase;
            var pane = template.FindControl(information.Instance.Pane);
            if (module == null || pane == null)
            {
                continue;
            }

            module.PageBase = this;
            module.ModuleInstanceInformation = information;
            module.Title = information.Instance.Title;
            module.TitleLinkUrl = information.Instance.TitleLinkUrl;
            pane.Controls.Add(module);
            template.ControlAdded(module);

            var container = module as ContainerBase;
            if (container != null)
            {
                container.AddControls(information.Children, template, container);
            }
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title><%= Server.HtmlEncode(CurrentPage.Title) %></title>
    <vp:AllSitesCommonScriptLoader runat="server" />
    <vp:CommonScriptCombiner runat="server" />
    <vp:SiteSpecificHeaderScriptCombiner runat="server" />
</head>
<body>
    <!-- rewritten to <%= Server.HtmlEncode(Request.Path + "?" + Request.QueryString) %> -->
    <vp:VPForm ID="form1" runat="server">
        <h1><%= Server.HtmlEncode(CurrentPage.Title) %></h1>
        <asp:PlaceHolder ID="templateHolder" runat="server" />
    </vp:VPForm>
    <vp:CommonFooterScriptCombiner runat="server" />
</body>
</html>
