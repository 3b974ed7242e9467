<%@ WebHandler Language="C#" Class="MelraDex.Web.ScriptOptimizer.AllSitesCommonScriptLoaderHandler" %>
