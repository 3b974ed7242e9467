<%@ Control Language="C#" Inherits="MelraDex.Web.UI.ModuleBase" %>
<%-- The request parameters that the module instance's "Names" setting lists (comma separated), as hidden fields of
     the page's form: the gate pages pass on what the rewriter gave them (fuid; bl, cids, catid, ltid; ru). --%>
<% foreach (var name in GetSetting("Names", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) { %>
<input type="hidden" name="<%= HttpUtility.HtmlAttributeEncode(name) %>" value="<%= HttpUtility.HtmlAttributeEncode(Request.QueryString[name]) %>" />
<% } %>
