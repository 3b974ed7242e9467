using System.Web.UI;

// Scripts served from this assembly through WebResource.axd.
[assembly: WebResource("MelraDex.Web.UI.Adapters.JavaScript.MenuAdapter.js", "text/javascript")]
