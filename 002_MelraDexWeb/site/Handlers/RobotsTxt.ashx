<%@ WebHandler Language="C#" Class="MelraDex.Web.Handlers.RobotsTxtHandler" %>
