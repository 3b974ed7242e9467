/*
 * Writes the script tags for the JavaScript that every site shares at the page footer. If script
 * optimization is enabled, one tag points at a footer handler URL that includes the site's cache
 * key. If not, the media service lists the footer files and one tag is written per file under the
 * footer JavaScript folder. Both paths use the same static writer, so each tag carries type
 * text/javascript and a resolved src.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MelraDex.Core.Services;
using MelraDex.Web.ScriptOptimizer;

namespace MelraDex.Web.UI
{
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:CommonFooterScriptCombiner runat=\"server\"> </{0}:CommonFooterScriptCombiner>")]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class CommonFooterScriptCombiner : WebControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (OptimizerConfiguration.Settings.EnableJSOptimization)
            {
                // ResolveUrl expands the leading ~ to the application path. Key xyz with the
                // application at /shop gives /shop/rand-xyz/AllSitesCommonFooterJavaScript.ashx.
                WriteScriptTag(writer, ResolveUrl("~/rand-" + SiteContext.Current.CacheRandomKey + "/AllSitesCommonFooterJavaScript.ashx"));
            }
            else
            {
                Core.Services.MediaService mediaService = ServiceFactory.CreateService<Core.Services.MediaService>();
                string allSitesFooterJSMediaFolderPath = mediaService.GetAppRelativePublicSiteFooterJavaScriptMediaFolderPath();

                // An empty file list writes nothing. Otherwise tags follow the order the service
                // returns, which is the order the browser runs the scripts.
                foreach (string filename in mediaService.GetAllSitesCommonFooterJavaScriptFileNames())
                {
                    WriteScriptTag(writer, allSitesFooterJSMediaFolderPath, filename);
                }
            }

        }

        /// <summary>
        /// Directories are dropped from the listed entry: D:\media\footer\track.js with folder
        /// ~/footer resolves from ~/footer/track.js.
        /// </summary>
        private void WriteScriptTag(HtmlTextWriter htmlWriter, string virtualPath, string physicalPath)
        {
            WriteScriptTag(htmlWriter, ResolveUrl(virtualPath + "/" + Path.GetFileName(physicalPath)));
        }

        /// <summary>
        /// The type and src attributes are queued first because HtmlTextWriter applies pending
        /// attributes to the next RenderBeginTag. The end tag call completes the element.
        /// </summary>
        private static void WriteScriptTag(HtmlTextWriter writer, string src)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, src);
            writer.RenderBeginTag(HtmlTextWriterTag.Script);
            writer.RenderEndTag();
        }
    }
}
