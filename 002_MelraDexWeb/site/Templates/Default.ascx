<%@ Control Language="C#" Inherits="MelraDex.Web.UI.TemplateBase" %>
<%-- The default page template: one placeholder per pane (ModuleInstance.Pane). --%>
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
