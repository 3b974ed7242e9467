<%@ Control Language="C#" Inherits="MelraDex.Web.UI.ModuleBase" %>
<%-- A block of HTML: the module instance's "Html" setting. --%>
<div class="module"><%= GetSetting("Html", string.Empty) %></div>
