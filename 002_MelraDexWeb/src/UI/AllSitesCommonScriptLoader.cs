/*
 * Writes the script tags for the JavaScript that every site shares in the page header. When script
 * optimization is on, it writes a single tag that points at a handler URL carrying the site's
 * cache key. Otherwise it writes one tag per file that the media service lists, each resolved
 * under the header JavaScript folder. Both paths end in the same static tag writer, so every tag
 * has the same type and src form.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Web.ScriptOptimizer;

namespace MelraDex.Web.UI
{
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:AllSitesCommonScriptLoader runat=\"server\"> </{0}:AllSitesCommonScriptLoader>")]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class AllSitesCommonScriptLoader : WebControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (OptimizerConfiguration.Settings.EnableJSOptimization)
            {
                // With key abc and the application at the site root, ResolveUrl expands the
                // leading ~ and gives /rand-abc/AllSitesCommonJavaScript.ashx. A different key
                // gives a different URL.
                WriteScriptTag(writer, ResolveUrl("~/rand-" + SiteContext.Current.CacheRandomKey + "/AllSitesCommonJavaScript.ashx"));
            }
            else
            {
                MediaService mediaService = ServiceFactory.CreateService<MediaService>();
                string allSitesHeaderJSMediaFolderPath = mediaService.GetAppRelativePublicSiteHeaderJavaScriptMediaFolderPath();

                // Tags follow the order the service returns the names, and browsers run plain
                // script tags in document order. An empty list writes nothing.
                foreach (string filename in mediaService.GetAllSitesCommonHeaderJavaScriptFileNames())
                {
                    WriteScriptTag(writer, allSitesHeaderJSMediaFolderPath, filename);
                }
            }

        }

        /// <summary>
        /// Only the file name part of each entry is kept. An entry C:\js\menu.js under folder ~/js
        /// becomes ~/js/menu.js before ResolveUrl.
        /// </summary>
        private void WriteScriptTag(HtmlTextWriter htmlWriter, string virtualPath, string physicalPath)
        {
            WriteScriptTag(htmlWriter, ResolveUrl(virtualPath + "/" + Path.GetFileName(physicalPath)));
        }

        /// <summary>
        /// Attributes queued on the writer attach to the next begin tag, so they must be added
        /// before RenderBeginTag. RenderEndTag closes the empty script element.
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
