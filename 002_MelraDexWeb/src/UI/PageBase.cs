namespace MelraDex.Web.UI
{
    /// <summary>
    /// The base of the public site's pages: Core's page base (stylesheets, scripts and the control
    /// scripts that user controls add), under the name the site's controls use.
    /// </summary>
    public class PageBase : MelraDex.Core.Web.UI.PageBase
    {
    }
}
