<%@ Control Language="C#" Inherits="MelraDex.Web.UI.TemplateBase" %>
<script runat="server">
    // A page that is hidden or not navigable stays in the site map but is left out of the menu:
    // the menu adapter skips items whose value is its hidden marker.
    protected void navigation_MenuItemDataBound(object sender, MenuEventArgs e)
    {
        var node = e.Item.DataItem as MelraDex.Web.Providers.VPSiteMapNode;
        if (node != null)
        {
            e.Item.Value = node.Visible && node.Navigable ? MelraDex.Web.UI.Adapters.MenuAdapter.VisibleItem : MelraDex.Web.UI.Adapters.MenuAdapter.HiddenItem;
            if (!string.IsNullOrEmpty(node.NavigationTitle))
            {
                e.Item.Text = node.NavigationTitle;
            }
        }
    }
</script>
<%-- The default page template: the site's navigation (the site map of VPSiteMapProvider, rendered by the menu
     adapter of App_Browsers), then one placeholder per pane (ModuleInstance.Pane). --%>
<asp:SiteMapDataSource ID="siteMapSource" runat="server" ShowStartingNode="false" />
<asp:Menu ID="navigation" runat="server" DataSourceID="siteMapSource" Orientation="Horizontal" OnMenuItemDataBound="navigation_MenuItemDataBound" />
<div id="header"><asp:PlaceHolder ID="pageHeader" runat="server" /></div>
<div id="main">
    <div id="sidebar"><asp:PlaceHolder ID="leftSidebar" runat="server" /></div>
    <div id="content">
        <asp:PlaceHolder ID="contentPaneHeader" runat="server" />
        <asp:PlaceHolder ID="contentPane" runat="server" />
        <asp:PlaceHolder ID="contentPaneFooter" runat="server" />
    </div>
</div>
<div id="footer"><asp:PlaceHolder ID="footer" runat="server" /></div>
