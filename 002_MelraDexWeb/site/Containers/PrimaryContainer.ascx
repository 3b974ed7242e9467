<%@ Control Language="C#" Inherits="MelraDex.Web.UI.ContainerBase" %>
<script runat="server">
    protected override void AddControl(ModuleBase control)
    {
        AddControl(contentPane, control);
    }
</script>
<div id="divContainer" runat="server" class="container">
    <div id="divHeader" runat="server"><h2><asp:Literal ID="ltlTitle" runat="server" /></h2></div>
    <asp:PlaceHolder ID="phDescription" runat="server" />
    <asp:PlaceHolder ID="contentPane" runat="server" />
</div>
