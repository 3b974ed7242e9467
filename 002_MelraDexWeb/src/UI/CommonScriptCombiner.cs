/*
 * Writes script tags for the common JavaScript followed by the current site's own JavaScript. With
 * optimization enabled, a single tag points at a handler URL that holds the cache key. Otherwise
 * two lists from the media service are written in turn. The common files come first, from the
 * shared folder. Then come the files for the site code of SiteContext.Current, from that site's
 * folder. Each file name is stripped of directories and resolved under its folder before its
 * script tag is written.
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
    [ToolboxData("<{0}:CommonScriptCombiner runat=\"server\"> </{0}:CommonScriptCombiner>")]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class CommonScriptCombiner : WebControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (OptimizerConfiguration.Settings.EnableJSOptimization)
            {
                // With key 7f and the application at the root, this gives
                // /rand-7f/CommonJavaScript.ashx. A changed key yields a URL that browser caches
                // have not stored.
                WriteScriptTag(writer, ResolveUrl("~/rand-" + SiteContext.Current.CacheRandomKey + "/CommonJavaScript.ashx"));
            }
            else
            {
                Core.Services.MediaService mediaService = ServiceFactory.CreateService<Core.Services.MediaService>();
                string allSitesCommonJSMediaFolderPath = mediaService.GetAppRelativePublicSiteCommonJavaScriptMediaFolderPath();
                string siteSpecificJSMediaFolderPath;

                // All common files are written before any site-specific file, so in document order
                // the site scripts run after the common ones.
                foreach (string filename in mediaService.GetCommonJavaScriptFileNames())
                {
                    this.WriteScriptTag(writer, allSitesCommonJSMediaFolderPath, filename);
                }

                // The site code is read from SiteContext.Current for both the folder and the file
                // list, so the two refer to the same site.
                siteSpecificJSMediaFolderPath = mediaService.GetAppRelativePublicSiteJavaScriptMediaFolderPath(SiteContext.Current.Site.Code);
                foreach (string filename in mediaService.GetSiteSpecificJavaScriptFileNames(SiteContext.Current.Site.Code))
                {
                    this.WriteScriptTag(writer, siteSpecificJSMediaFolderPath, filename);
                }
            }
        }

        /// <summary>
        /// This is an instance method because ResolveUrl belongs to the control. A name such as
        /// C:\js\site\app.js keeps only app.js and is joined to the folder with a slash.
        /// </summary>
        private void WriteScriptTag(HtmlTextWriter htmlWriter, string virtualPath, string physicalPath)
        {
            WriteScriptTag(htmlWriter, ResolveUrl(virtualPath + "/" + Path.GetFileName(physicalPath)));
        }

        /// <summary>
        /// Attributes must be queued before RenderBeginTag to land on the script element.
        /// RenderEndTag writes its closing tag.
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
