<%@ WebHandler Language="C#" Class="MelraDex.Web.Handlers.SiteMapXmlHandler" %>
