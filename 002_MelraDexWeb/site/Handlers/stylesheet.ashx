<%@ WebHandler Language="C#" Class="MelraDex.Web.ScriptOptimizer.StyleSheetCombinerHandler" %>
